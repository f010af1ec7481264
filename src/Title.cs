/*
 * Runs the title screen. The title image is scaled to fit the screen and shown with a blinking
 * touch-to-start banner. After a valid tap, a loading message appears and the TestModel scene
 * loads. Update drives two states: state 0 blinks the banner and waits for input, and state 1
 * requests the scene load on its first frame. Start computes the image and banner rects that OnGUI
 * draws.
 */
using System;
using UnityEngine;

[Serializable]
public class Title : MonoBehaviour
{
	public Texture  TitleTex;
	
	public Texture  TouchStartTex;
	private Rect    touch_start_pos; 
	private Rect    touch_start_uv;
	
	public GUIStyle textStyle;
	public GUIStyle textBlack;
	public AudioSource	 snd_start;

	private int sx;
	private int sy;
	private int size_x; 
	private int size_y;
	private float uv_sx;
	private float uv_sy;
	private float uv_sizex;
	private float uv_sizey;
	
	private int state;
	private int pushflg;
	private int tim;
	private int putflg;
	private float snd_wait;

	//////////////////////////////////////
	
	public Title()
	{
		// Pixel rect of the banner in a 1024-square atlas, measured from the top-left. Start
		// converts it to UVs.
		touch_start_uv = new Rect(256, 384, 256, 32)	;

		size_x = 320;
		size_y = 480;
		uv_sizex = 1.0f;
		uv_sizey = 1.0f;
	}
	
	public virtual void Start()
	{
		ProjManage.SetTitleInput();
		TitleTex = CommonObject.GetTexture();
		textStyle = CommonObject.GetGUIStyle();
		textBlack = CommonObject.GetGUIStyleBlack();

		state = 0;
		tim = 0;
		putflg = 0;
		pushflg = 1;

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
			size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
		}
		else
		{
			// Uses one scale, the smaller of the two ratios, so the 320x480 image fits. A 1280x720
			// screen gives 4 and 1.5, so the image is 480x720.
			float x	= Convert.ToSingle(Screen.width ) / Convert.ToSingle(size_x);
			float h	= Convert.ToSingle(Screen.height) / Convert.ToSingle(size_y);
			Debug.Log ("x : " + x + " h : " + h);
			float scale = x;
			if (x > h) scale = h;
			size_x = (int)(size_x * scale);
			size_y = (int)(size_y * scale);
		}

		// Centres the image. On an axis the image fills, sx or sy keeps its default of 0.
		if(Screen.width >  size_x) 	sx = (Screen.width  - size_x) / 2 ;
		if(Screen.height > size_y) 	sy = (Screen.height - size_y) / 2 ;

		touch_start_pos.width  = Screen.width  * 0.5f;
		// The banner is half the screen wide, with its height taken from the atlas rect's 32:256
		// aspect. It is centred horizontally and starts 70% of the way down the screen.
		touch_start_pos.height = touch_start_pos.width * (touch_start_uv.height / touch_start_uv.width);

		touch_start_pos.x = Screen.width  * 0.5f - touch_start_pos.width * 0.5f;	
		touch_start_pos.y = Screen.height * 0.7f;
		touch_start_uv = Util.ConvLT2LB(touch_start_uv,TouchStartTex);
	}
	
	public virtual void OnGUI()
	{
		if(Event.current.type == EventType.Repaint)
		{
			Graphics.DrawTexture(new Rect(sx, sy, size_x, size_y) ,TitleTex, new Rect(uv_sx, uv_sy, uv_sizex, uv_sizey),0,0,0,0);
			 
			string mes;
			mes = null;

			if(pushflg == 1)Graphics.DrawTexture(touch_start_pos,TouchStartTex, touch_start_uv,0,0,0,0);

			if(state == 1)
			{
				mes = "Now Loading...";
				textStyle.alignment = TextAnchor.UpperCenter;
				GUI.Label(touch_start_pos, mes, textStyle);
				textStyle.alignment = TextAnchor.UpperLeft;
			}
		}
	}

	public virtual void Update ()
	{
		switch(state)
		{
			case 0:
				tim++;
				// Bit 5 of the frame counter flips every 32 frames, so the banner shows for 32
				// frames and hides for 32.
				if((tim & 32) == 0) pushflg = 1;
				else pushflg = 0;

				if(TitleHelp.On())
				{
					ProjManage.SetHelpInput();
				}
				else if(Input.GetButtonDown("Fire1") && ProjManage.CheckTitleInput() == 1)
				{
					// mousePosition counts y from the bottom, so taps in the lowest 22.5% of the
					// screen do not start the game.
					if(Input.mousePosition.y > 0.225f*Screen.height)
					{
						pushflg = 0;
						tim = 0;
						state = 1;
					}
				}
				break;
			
			case 1:
				// tim is 0 only on the first frame of state 1, so the load is requested once.
				if(tim == 0) Application.LoadLevel("TestModel");
				tim++;
				if((tim & 16) == 0) putflg = 1;
				else putflg = 0;
				break;
		}
	}

	public virtual void Main(){}
}
