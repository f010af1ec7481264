/*
 * Draws a horizontally centred battle frame from regions of one texture, swapping its base region
 * while fever_flg is set, and runs a timed god-revival effect. GodRevive starts a state machine
 * that Update advances each frame: fade in an overlay, show a lightning layer with a sound, call
 * BattlePopup.GodReviveStart, wait, then clear every overlay and fever_flg and set the flag that
 * CheckEndGodRevive reports.
 */
using UnityEngine;

public class BattleBack : MonoBehaviour {

	public Texture frame_tex;
	public Material frame_mat;
	private int sx, sy, size_x = 256, size_y = 128;
	private float buv_x = 0.5f, buv_y = 0.75f, buv_sizex = 0.5f, buv_sizey = 0.25f;
	private float fuv_x = 0.5f, fuv_y = 0.5f;
	private float[] battle_uv = {0.5f, 0.75f, 0.5f, 0.25f};
	private float[] fever_uv = {0.5f, 0.5f, 0.5f, 0.25f};
	private float[] tgr_uv = {0.5f, 0.25f, 0.5f, 0.25f};
	private float[] flash_uv = {0.5f, 0f, 0.5f, 0.25f};
	private float[] inazuma_uv = {0f, 0f, 0.5f, 0.25f};
	private Color white_col;
	public int fever_flg;
	private int tgr_flg, inazuma_flg;
	private int state;
	private float wait_tim;
	private int tgr_end;

	public void Awake(){
		fever_flg = 0;
	}

	public void Start () {
		frame_tex = CommonObject.GetBattleTexture();
		frame_mat = CommonObject.GetMaterial();
		// Scales the 256 by 128 base size by the device resolution factors before centring.
		size_x = (int)( size_x * DeviceInfo.ResolutionWidth );	// 幅.
		size_y = (int)( size_y * DeviceInfo.ResolutionHeight );	// 高さ.
		// Centres horizontally: at width 1280 and size_x 256, sx = 640 - 128 = 512.
		sx = (int)( Screen.width / 2.0f );
		sx = (int)(sx - (size_x / 2.0f));
		white_col.r = 1; white_col.g = 1; white_col.b = 1; white_col.a = 0;
	}

	public void OnGUI() {
		GUI.depth = 20;
		// OnGUI runs once per GUI event; drawing only on Repaint draws each layer once per frame,
		// the base first and the overlays on top.
		if (Event.current.type == EventType.Repaint) {
			if (ProjManage.CheckMainGameInput() == 0)return;
			if (fever_flg == 0) Graphics.DrawTexture (new Rect (sx, sy,
				size_x, size_y), frame_tex, new Rect (buv_x, buv_y,
				buv_sizex, buv_sizey), 0, 0, 0, 0, frame_mat);
			else{
				Graphics.DrawTexture (new Rect (sx, sy,
				size_x, size_y), frame_tex, new Rect (fuv_x, fuv_y,
				buv_sizex, buv_sizey), 0, 0, 0, 0, frame_mat);
			}
			if (tgr_flg != 0) {
				// Only this overlay uses white_col, so its alpha drives the fade-in.
				Graphics.DrawTexture (new Rect (sx, sy,
				size_x, size_y), frame_tex, new Rect (tgr_uv[0], tgr_uv[1],
				tgr_uv[2], tgr_uv[3]), 0, 0, 0, 0, white_col, frame_mat);
			}
			if(inazuma_flg != 0){
				Graphics.DrawTexture (new Rect (sx, sy,
				size_x, size_y), frame_tex, new Rect (inazuma_uv[0], inazuma_uv[1],
				inazuma_uv[2], inazuma_uv[3]), 0, 0, 0, 0, frame_mat);
			}

		}
	}

	public void Update (){
		BackChange ();
	}

	public void BackChange(){
        if(state > 0) Debug.Log(state);
		switch (state) {
		case 0:
			return;
		case 1:
			// Alpha rises at 1 per second, so the fade takes about one second before the next
			// step.
			white_col.a += Time.deltaTime * 1;
			if (white_col.a >= 1) {
				wait_tim = 0;
				state++;
			}
			break;
		case 2:
			wait_tim += Time.deltaTime * 1;
			if (wait_tim >= 1) {
				wait_tim = 0;
				inazuma_flg = 1;
				MedalSound.GodRevivalSe ();
				state++;
				
			}
			break;
		case 3:
			wait_tim += Time.deltaTime * 1;
			if (wait_tim >= 1) {
				BattlePopup.GodReviveStart();
				wait_tim = 0;
				state++;
			}
			break;
		case 4:
			// Half rate makes this wait about two seconds.
			wait_tim += Time.deltaTime * 0.5f;
			if (wait_tim >= 1) {
				wait_tim = 0;
				state++;
			}
			break;
		case 5:
			tgr_flg = 0;
			inazuma_flg = 0;
			fever_flg = 0;
			// tgr_end stays 0 from GodRevive until here, so callers can poll CheckEndGodRevive for
			// completion.
			tgr_end = 1;
			state = 0;
			break;
		default:
			break;
		}
	}

	public void GodRevive(){
		state = 1;
		tgr_flg = 1;
		tgr_end = 0;
		white_col.a = 0;
	}

	public int CheckEndGodRevive(){
		return tgr_end;
	}
	
	public void Main() {
	}
}
