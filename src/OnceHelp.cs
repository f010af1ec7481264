/*
 * One-shot help sequence. Start hides ads unless ProjManage.removeAds is nonzero and sets the
 * static help_flg. Update moves from state 0 straight to page 1 with a menu sound, and each tap
 * advances to page 2 and then past it. State 3 restores the ads and clears help_flg. OnGUI draws a
 * small help strip in state 0 and, in states 1 and 2, a full-screen page image chosen by
 * resolution factor and language, with a blinking touch prompt. Other code reads help_flg through
 * On.
 */
using System;

[System.Serializable]
public class OnceHelp : UnityEngine.MonoBehaviour {

	/// <summary>
	/// tim counts frames in every state and drives the prompt's blinking.
	/// </summary>
	int state, tim;
	
	UnityEngine.Rect help_pos;
	/// <summary>
	/// Both source rects are in texture pixels and are converted by Util.ConvLT2LB in Start.
	/// </summary>
	UnityEngine.Rect help_uv = new UnityEngine.Rect(256,	// x
																				416,	// y
																				256,								// width
																				 32);  							// height
	UnityEngine.Rect touch_pos;
	UnityEngine.Rect touch_uv = new UnityEngine.Rect(256,	// x
																				384,								// y
																				134,								// width
																				 32);  							// height
	public UnityEngine.Texture tex;
	public UnityEngine.Texture help1;
	public UnityEngine.Texture help2;
	public UnityEngine.Texture help1_half;
	public UnityEngine.Texture help2_half;
	public UnityEngine.Texture help1_jp;
	public UnityEngine.Texture help2_jp;
	public UnityEngine.Texture help1_half_jp;
	public UnityEngine.Texture help2_half_jp;

	/// <summary>
	/// Static, so it is shared by all instances and readable through On without a reference.
	/// </summary>
	[System.NonSerialized]
	public static bool help_flg;
	
	// Use this for initialization
	public virtual void Start () {
		// ヘルプの表示位置、大きさ
	 	help_pos.width = UnityEngine.Screen.width * 0.5f;
  	// Keeps the 256:32 source aspect for the help strip.
  	help_pos.height = help_pos.width * (help_uv.height / help_uv.width);
		help_pos.x = UnityEngine.Screen.width * 0.5f - help_pos.width *0.5f;
		help_pos.y = (float)UnityEngine.Screen.height * 0.8f;

		help_uv = Util.ConvLT2LB(help_uv,tex);
		
		// touch popの表示位置、大きさ
	 	touch_pos.width = UnityEngine.Screen.width * 0.3f;
  	touch_pos.height = touch_pos.width * (touch_uv.height / touch_uv.width);
		touch_pos.x = UnityEngine.Screen.width * 0.5f - touch_pos.width *0.5f;
		// Placed at 95% of the screen height, horizontally centred.
		touch_pos.y = (float)UnityEngine.Screen.height * 0.95f;

		touch_uv = Util.ConvLT2LB(touch_uv,tex);
		state = 0;
		tim = 0;
		help_flg = true;
   	// A removeAds value of 0 means ads are active, so they are hidden for the duration of the
   	// help.
   	if( ProjManage.removeAds == 0 ) {	
		 	QuabeviaAdManage.AllAdHide();
		}
	}
	
	public virtual void OnGUI() {
		switch(state) {
		// Update leaves state 0 on its first frame, so this strip shows at most briefly.
		case 0:
			if( UnityEngine.Event.current.type == UnityEngine.EventType.Repaint ) {
				UnityEngine.Graphics.DrawTexture(	help_pos,
					tex,
					help_uv,
					0,
					0,
					0,
					0
				);
			}
		break;

		case 1:
			// A ResolutionWidth of exactly 2 picks the full-size pages, any other value the
			// half-size ones; Language 0 picks the _jp variants.
			if ( DeviceInfo.ResolutionWidth == 2 ) {
				if( DeviceInfo.Language() != 0 ) {
					UnityEngine.GUI.DrawTexture(
						new UnityEngine.Rect(0,
																 0,
																 UnityEngine.Screen.width,
																 UnityEngine.Screen.height
																),
					help1	
					);
				}
				else {
					UnityEngine.GUI.DrawTexture(
						new UnityEngine.Rect(0,
																 0,
																 UnityEngine.Screen.width,
																 UnityEngine.Screen.height
																),
					help1_jp	
					);
				}
			} else {
				if( DeviceInfo.Language() != 0 ) {
					UnityEngine.GUI.DrawTexture(
						new UnityEngine.Rect(0,
																 0,
																 UnityEngine.Screen.width,
																 UnityEngine.Screen.height
																),
					help1_half	
					);
				}
				else {
					UnityEngine.GUI.DrawTexture(
						new UnityEngine.Rect(0,
																 0,
																 UnityEngine.Screen.width,
																 UnityEngine.Screen.height
																),
					help1_half_jp	
					);
				}
			}

			if( UnityEngine.Event.current.type == UnityEngine.EventType.Repaint ) {
				// Bit 0x20 of tim toggles every 32 frames: frames 0 to 31 show the prompt, 32 to
				// 63 hide it, and so on.
				if(  (tim & 0x20) == 0) {
					UnityEngine.Graphics.DrawTexture(	touch_pos,
						tex,
						touch_uv,
						0,
						0,
						0,
						0
					);
				}
			}
 		break;

		case 2:
			if ( DeviceInfo.ResolutionWidth == 2 ) {
				if( DeviceInfo.Language() != 0 ) {
					UnityEngine.GUI.DrawTexture(
						new UnityEngine.Rect(0,
																 0,
																 UnityEngine.Screen.width,
																 UnityEngine.Screen.height
																),
					help2
					);
				}
				else {
					UnityEngine.GUI.DrawTexture(
						new UnityEngine.Rect(0,
																 0,
																 UnityEngine.Screen.width,
																 UnityEngine.Screen.height
																),
					help2_jp
					);
				}
			} else {
				if( DeviceInfo.Language() != 0 ) {
					UnityEngine.GUI.DrawTexture(
						new UnityEngine.Rect(0,
																 0,
																 UnityEngine.Screen.width,
																 UnityEngine.Screen.height
																),
					help2_half	
					);
					} else {
					UnityEngine.GUI.DrawTexture(
						new UnityEngine.Rect(0,
																 0,
																 UnityEngine.Screen.width,
																 UnityEngine.Screen.height
																),
					help2_half_jp	
					);
				
				}
			}
			if( UnityEngine.Event.current.type == UnityEngine.EventType.Repaint ) {
				if(  (tim & 0x20) == 0) {
					UnityEngine.Graphics.DrawTexture(	touch_pos,
						tex,
						touch_uv,
						0,
						0,
						0,
						0
					);
				}
			}
			break;
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		++tim;
		switch(state) {
		case 0:
			// Plays the menu sound on entering page 1 without waiting for a tap.
			MedalSound.MenuCall();
			help_flg = true;
			++state;
			break;
		case 1:
			if(TouchManager.ButtonDown()) {
				MedalSound.MenuCall();
				++state;
			}
			break;
		case 2:
			if(TouchManager.ButtonDown()) {
				// The last tap plays the exit sound instead of the page sound.
				MedalSound.MenuOut();
				++state;
			}
			break;
		// State 3 shows the ads again and clears the flag once; state 4 is final.
		case 3:
			if( ProjManage.removeAds == 0 ) {	
				QuabeviaAdManage.AllAdShow();
        	}
			help_flg = false;
			++state;
			break;
		}
	}

	/// <summary>
	/// True from Start until state 3 runs.
	/// </summary>
	public static bool On()
	{
		return help_flg;
	}

}
