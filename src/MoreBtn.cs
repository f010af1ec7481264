/*
 * Title-screen "More" corner. It draws a help strip in the right half and, while a 15-coin gift is
 * available, scrolls a notice across the screen. The gift is available when save data exists and
 * either no claim is recorded (year 0) or CheckTime finds a later calendar day. A tap in the
 * lower-right zone during title input shows a thanks message when the gift is available. Once that
 * message closes, it adds the coins, stores the claim time and saves. Otherwise the tap calls
 * MoreClickURL. Start initialises the message window and loads title state; OnDestroy releases the
 * window.
 */
using System;

[System.Serializable]
public class MoreBtn : UnityEngine.MonoBehaviour {
	UnityEngine.Rect help_pos;
	/// <summary>
	/// Source rect in texture pixels; Start converts it with Util.ConvLT2LB before it is used as
	/// UV.
	/// </summary>
	UnityEngine.Rect help_uv = new UnityEngine.Rect(256 + 370,	// x
																				192 +	4,							// y
																				256,								// width
																				 32);  							// height
	public UnityEngine.Texture tex;
	public UnityEngine.GUIStyle textStyle;
	public UnityEngine.GUIStyle textBlack;
	/// <summary>
	/// 0 waits for a tap, 1 waits for the thanks message, 2 opens the link and returns to 0; after
	/// a claim it becomes 3, which no case handles, so only MoreMove keeps running.
	/// </summary>
	int state;
	int present_flg;
	UnityEngine.Rect more_pos;

	public virtual void Awake() {
		present_flg = 0;
	}
	
	// Use this for initialization
	public virtual void Start () {

		textStyle = CommonObject.GetGUIStyle();
		textBlack = CommonObject.GetGUIStyleBlack();
		state = 0;

		// ヘルプの表示位置、大きさ
	 	help_pos.width = UnityEngine.Screen.width * 0.5f;
  	// Keeps the 256:32 source aspect, so the height is one eighth of the width.
  	help_pos.height = help_pos.width * (help_uv.height / help_uv.width);
		// Centres the strip at 75% of the screen width.
		help_pos.x = UnityEngine.Screen.width * 0.75f - help_pos.width *0.5f;
		help_pos.y = (float)UnityEngine.Screen.height * 0.8f;

		help_uv = Util.ConvLT2LB(help_uv,tex);
	
		// The notice starts just off the right edge and scrolls left.
		more_pos.x = (float)UnityEngine.Screen.width;
		more_pos.y = help_pos.y + help_pos.height;
		more_pos.width = 320 * DeviceInfo.ResolutionWidth;
		more_pos.height = 32 * DeviceInfo.ResolutionWidth;

		iOSMesWindow.Initialize();
		TitleStateSystem.TitleLoad();
	}
	
	public virtual void OnGUI() {
		// Drawing happens only while ProjManage reports title input.
		if( UnityEngine.Event.current.type == UnityEngine.EventType.Repaint &&
		  	ProjManage.CheckTitleInput() != 0
		) {
			UnityEngine.Graphics.DrawTexture(	help_pos,
				tex,
				help_uv,
				0,
				0,
				0,
				0
			);
		string notice_str = null;
		if( DeviceInfo.Language() == 0 ) {
			notice_str = "今「MORE」を押すと15コインプレゼント！";
		}
		else {
			notice_str = "Now \"More\" 15 coins and press gift!";
		}
			if( present_flg == 1 ) {
				// A black copy offset by one pixel is drawn first to give the coloured text a
				// shadow.
				UnityEngine.GUI.Label(new UnityEngine.Rect(more_pos.x + 1,
									more_pos.y + 1,
									more_pos.width,
									more_pos.height),
									notice_str,
									textBlack
				);
				UnityEngine.GUI.Label(more_pos,
									notice_str,
									textStyle
				);
			}
 		 }
	}
	
	public virtual void OnDestroy(){
		iOSMesWindow.MesRelease();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		switch(state) {
		case 0:
			present_flg = 0;
			// MOREボタンを押すと15コインプレゼント
			if(TitleStateSystem.save_flg != 0 ) {
				// Short-circuiting on year 0 keeps CheckTime from building a DateTime from a zero
				// year, which the DateTime constructor rejects.
				if( TitleStateSystem.more_year == 0 || CheckTime() != 0 ) {
					present_flg = 1;
				}
			}
			
			// Tap zone: right half of the screen and the bottom 22.5%, since mouse y counts up
			// from the bottom.
			if(UnityEngine.Input.GetButtonDown("Fire1") && ProjManage.CheckTitleInput() != 0) {
				// MOREボタン押す位置
				if( UnityEngine.Input.mousePosition.x > 0.5f  * UnityEngine.Screen.width &&
					UnityEngine.Input.mousePosition.x < 1.0f *  UnityEngine.Screen.width &&
					UnityEngine.Input.mousePosition.y < 0.225f * UnityEngine.Screen.height
				){
					if ( present_flg == 1 ) {
						iOSMesWindow.MessageClr();
						if( DeviceInfo.Language() == 0 ) {
							AndroidMesWindow.SetMessage("ありがとうございます！",
											 "15コインゲットしました！"
											);
						}
						else {
							AndroidMesWindow.SetMessage("Thank you!",
											 "You'll have 15 coins!"
											);
						}
						++state;
					}
					else {
					    state = 2;
					}
				}
			}
			break;
		case 1:
			// Coins are granted only after the player closes the message, and the claim time is
			// saved with them.
			if ( AndroidMesWindow.CheckMessageEnd() != 0 ) {
				TitleStateSystem.coin += 15;
				{
            System.DateTime date = System.DateTime.Now;
		        TitleStateSystem.more_year = date.Year;
		        TitleStateSystem.more_month = date.Month;
		        TitleStateSystem.more_day = date.Day;
		        TitleStateSystem.more_hour = date.Hour;
		        TitleStateSystem.more_minute = date.Minute;
				}
				
				TitleStateSystem.TitleSave();
				++state;
			}
		break;
		case 2:
			MelletiaAd.MoreClickURL();
			state = 0;
		break;
		}			
		MoreMove();
	}

	public virtual int CheckTime() {
		int later_day = 0;
		System.DateTime date = System.DateTime.Now;
		// Rebuilds the last claim time from the saved fields; seconds are always 0.
		System.DateTime claim_date = new System.DateTime( TitleStateSystem.more_year,
		                                   TitleStateSystem.more_month,
		                                   TitleStateSystem.more_day,
		                                   TitleStateSystem.more_hour,
		                                   TitleStateSystem.more_minute,
		                                   0
		                                );
        // Only the calendar day matters: a claim at 23:59 on 31 December makes 00:00 on 1 January
        // count as later.
        if ( date.Year > claim_date.Year ||
             ( date.Year == claim_date.Year && date.DayOfYear > claim_date.DayOfYear )
           ) {
            later_day = 1;
        }
		return later_day;
	}

		
	public virtual void MoreMove(){
	 	if( present_flg == 1 ) {
			// Scrolls 2.5 px per frame and wraps to the right edge once the label is fully past
			// the left edge.
			more_pos.x = more_pos.x - 2.5f;
			if( !(more_pos.x + more_pos.width >= 0) ) {
				more_pos.x = (float)UnityEngine.Screen.width;
			}
		}
		
	}	
}
