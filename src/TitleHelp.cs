/*
 * Help pages opened from the title screen. In state 0 it draws a help strip on the left, and a tap
 * in the bottom-left zone plays snd_in, calls ProjManage.SetHelpInput and sets help_flg. Each
 * further tap advances through two full-screen pages chosen by resolution factor and language,
 * drawn with a blinking touch prompt. State 3 clears help_flg, calls ProjManage.SetTitleInput and
 * returns to state 0, so the help can be reopened. MoreBtn, in turn, draws and accepts taps only
 * while ProjManage.CheckTitleInput is nonzero.
 */
using System;

[System.Serializable]
public class TitleHelp : UnityEngine.MonoBehaviour {

	/// <summary>
	/// tim counts frames in every state for the prompt blink.
	/// </summary>
	int state, tim;
	
	UnityEngine.Rect help_pos;
	/// <summary>
	/// Texture-pixel source rects, converted by Util.ConvLT2LB in Start.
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
	/// snd_in plays when the help opens and when page 1 turns; snd_out plays when page 2 is left.
	/// </summary>
	public UnityEngine.AudioSource snd_in;
	public UnityEngine.AudioSource snd_out;

	/// <summary>
	/// Static, shared by all instances and read through On; false until the help is opened.
	/// </summary>
	[System.NonSerialized]
	public static bool help_flg;

	// Use this for initialization
	public virtual void Start () {
		// ヘルプの表示位置、大きさ
	 	help_pos.width = UnityEngine.Screen.width * 0.5f;
  	// Keeps the 256:32 source aspect.
  	help_pos.height = help_pos.width * (help_uv.height / help_uv.width);
		// Centred at 25% of the screen width, the left-half counterpart of MoreBtn's strip.
		help_pos.x = UnityEngine.Screen.width * 0.25f - help_pos.width *0.5f;
		help_pos.y = (float)UnityEngine.Screen.height * 0.8f;

		help_uv = Util.ConvLT2LB(help_uv,tex);
		
		// touch popの表示位置、大きさ
	 	touch_pos.width = UnityEngine.Screen.width * 0.3f;
  	// The prompt is 30% of the screen width, with its height kept at the 134:32 source ratio.
  	touch_pos.height = touch_pos.width * (touch_uv.height / touch_uv.width);
		touch_pos.x = UnityEngine.Screen.width * 0.5f - touch_pos.width *0.5f;
		touch_pos.y = (float)UnityEngine.Screen.height * 0.95f;

		touch_uv = Util.ConvLT2LB(touch_uv,tex);
		state = 0;
		tim = 0;
		help_flg = false;
	}
	
	public virtual void OnGUI() {
		switch(state) {
		case 0:
			if(UnityEngine.Event.current.type == UnityEngine.EventType.Repaint) {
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
			// A ResolutionWidth of exactly 2 selects the full-size pages, anything else the
			// half-size ones; Language 0 selects the _jp variants.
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
				// Bit 0x20 of tim flips every 32 frames, so the prompt shows for 32 frames, then
				// hides for 32.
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
			// Tap zone: left half of the screen (x strictly above 0) and the bottom 22.5%, mouse y
			// counting from the bottom.
			if(TouchManager.ButtonDown()) {
				// ヘルプボタン押す位置
				if( UnityEngine.Input.mousePosition.x > 0 &&
					UnityEngine.Input.mousePosition.x < 0.5f  * UnityEngine.Screen.width &&
					UnityEngine.Input.mousePosition.y < 0.225f * UnityEngine.Screen.height
				){
					snd_in.Play();
					// Switches ProjManage into help input so title-input code stops reacting while
					// pages show.
					ProjManage.SetHelpInput();
					help_flg = true;
					++state;
				}
			}
			break;
		case 1:
			if(TouchManager.ButtonDown()) {
				snd_in.Play();
				++state;
			}
			break;
		case 2:
			if(TouchManager.ButtonDown()) {
				snd_out.Play();
				++state;
			}
			break;
		// Lasts one frame: restores title input and rearms the sequence.
		case 3:
			state = 0;
			help_flg = false;
			ProjManage.SetTitleInput();
			break;
		}
	}

	public static bool On()
	{
		return help_flg;
	}

}
