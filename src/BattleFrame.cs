/*
 * Draws the battle frame centred horizontally, two side pieces at ±88 scaled units, and a bar
 * whose width follows BattleManage.OrbNum. Update makes the side pieces blink, faster as OrbNum
 * rises.
 */
using UnityEngine;

[System.Serializable]
public class BattleFrame : MonoBehaviour {

	public Texture frame_tex;
	public Material frame_mat;

	float jack_tim;
	int jack_put;
	int sx;
	int sy;
	int size_x = 256;
	int size_y = 128;
	float uv_x = 0;
	float uv_y = 0.75f;
	float uv_sizex = 0.5f;
	float uv_sizey = 0.25f;

	float[] o_uv1 = { 0.0f, 0.625f, (7.0f/32),(2.0f/32)};
	float[] o_uv2 = { 0.0f, 0.625f, (9.0f/32),(2.0f/32)};
	float[] o_uv3 = { 0.0f, 0.625f, 0.5f,(2.0f/32)};
	float[] o_size1 = {112,  32};
	float[] o_size2 = {144,  32};
	float[] o_size3 = {256,  32};
	Rect jack_uv = new Rect(0.5f, 0.25f, 0.5f, (2.0f/32));
	float jack_interval;
	
	
	// Use this for initialization
	public virtual void  Start (){

		frame_tex = CommonObject.GetBattleTexture();
		size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
		size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
		
		sx = Screen.width/2;
		// Centres the frame: with a scale factor of 1 and a 640-pixel-wide screen, 320 − 128 =
		// 192.
		sx = (int)(sx - size_x/2.0f);
		
		jack_tim = 0;
		jack_put = 1;
	}
	
	public virtual void OnGUI (){

		
		GUI.depth = 15;
		if(Event.current.type.Equals(EventType.Repaint)){
			if(ProjManage.CheckMainGameInput() != 0){
					Graphics.DrawTexture(new Rect(sx,sy,size_x,size_y),frame_tex,new Rect(uv_x,uv_y,uv_sizex,uv_sizey),0,0,0,0,frame_mat);
				
				
				// w, h and the uvs start at the three-orb values; the side pieces use this h, and
				// an OrbNum above 3 keeps these values and draws the full bar.
				float w=o_size3[0]*DeviceInfo.ResolutionWidth,
						h=o_size3[1]*DeviceInfo.ResolutionHeight,
						ux=o_uv3[0],uy=o_uv3[1],ww=o_uv3[2],wh=o_uv3[3];
				if(jack_put==1){
					Graphics.DrawTexture(new Rect(sx-88*DeviceInfo.ResolutionWidth,sy-4*DeviceInfo.ResolutionHeight,size_x,h),frame_tex,jack_uv,0,0,0,0,frame_mat);
					Graphics.DrawTexture(new Rect(sx+88*DeviceInfo.ResolutionWidth,sy-4*DeviceInfo.ResolutionHeight,size_x,h),frame_tex,jack_uv,0,0,0,0,frame_mat);
				}
				
				// With no orbs, only the frame and the side pieces are drawn.
				if(BattleManage.OrbNum == 0){	return;	}
				
				if(BattleManage.OrbNum == 1){
					w = o_size1[0]*DeviceInfo.ResolutionWidth;
					h = o_size1[1]*DeviceInfo.ResolutionHeight;
					ux = o_uv1[0];	uy = o_uv1[1];	ww = o_uv1[2];	wh = o_uv1[3];
				}else if(BattleManage.OrbNum == 2){
					w = o_size2[0]*DeviceInfo.ResolutionWidth;
					h = o_size2[1]*DeviceInfo.ResolutionHeight;
					ux = o_uv2[0];	uy = o_uv2[1];	ww = o_uv2[2];	wh = o_uv2[3];
				}else if(BattleManage.OrbNum == 3){
					w = o_size3[0]*DeviceInfo.ResolutionWidth;
					h = o_size3[1]*DeviceInfo.ResolutionHeight;
					ux = o_uv3[0];	uy = o_uv3[1];	ww = o_uv3[2];	wh = o_uv3[3];
				}
				Graphics.DrawTexture(new Rect(sx,sy,w,h),frame_tex,new Rect(ux,uy,ww,wh),0,0,0,0,frame_mat);
			}
		}
	}
	public virtual void Update()
	{
		// Interval in seconds: 4 with no orbs, then 3, 2 and 1 for one, two and three or more
		// orbs. Resetting jack_tim to 0 drops any overshoot.
		jack_interval = 4;
		if(BattleManage.OrbNum >= 3)
			jack_interval = 1;
		else if(BattleManage.OrbNum >= 2)
			jack_interval = 2;
		else if(BattleManage.OrbNum >= 1)
			jack_interval = 3;
		jack_tim += Time.deltaTime;
		if(jack_tim >= jack_interval){
			jack_tim = 0;
			jack_put ^= 1;
		}
		
	}
	
	public virtual void  Main (){}
}
