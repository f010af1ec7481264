/*
 * Shows a welcome-back screen of coin totals, or a one-time help prefab instead, while game input
 * is switched off. A click, or the help closing, destroys the screen, restores game input and
 * clears the shared open flag. Background music starts either in Start or, on the help path, once
 * the help ends.
 */
using UnityEngine;

public class WelcomeBack : MonoBehaviour
{
	public GUIStyle gui_style;
	public OnceHelp help_prefab;
	private OnceHelp help;
	private bool help_flg;

	public bool help_on;

	/// <summary>
	/// Static and shared across instances, so a second copy created while one is open destroys
	/// itself.
	/// </summary>
	[System.NonSerialized]
	public static bool open_flg = false;

	public void Start()
	{
		if(open_flg){Destroy(gameObject); return;}
		help_flg = false;
		gui_style = CommonObject.GetGUIStyle();
		ProjManage.SetOptionInput();//入力監視を止める
		
		// Help is shown only when save_flg is 0 and help_on is set; otherwise music starts now.
		if(0==StateSystem.save_flg && help_on){
			help_flg = true;
			help = (OnceHelp)Instantiate(help_prefab, Vector3.zero, Quaternion.identity);
		}
		else if(!open_flg){MedalSound.BgmStart();}
		open_flg = true;
		
	}

	public void OnGUI()
	{
		// Nothing is drawn while the help prefab is active.
		if(help_flg){return;}
		gui_style.alignment = TextAnchor.MiddleCenter;
		// A nonzero language code shows the English text and zero shows the Japanese text.
		if(0 != DeviceInfo.Language()){
			GUI.Label (new Rect(00, 0,Screen.width,Screen.height),
			"Welcome back!\n"+
			"\n"+
			
			"\n"+
			"The coin that you boughtby Power of Coin\n" + Score.GetScoreBuy() + " coins." +"\n" +
			
			"Prior to resuming,you have collected\n" +StateSystem.GetRegenNum()+ " coins." +"\n" +
			"The maximumof the recovering coin is \n"+StateSystem.GetCoinMax()+" coins."+
			
			"\n"+
			"\n"+
			"Currently you have\n"+
			Score.GetTotalScore() + " coins!"+
			"\n"+
			"\n",
		    gui_style);
		}else {
			GUI.Label (new Rect(00, 0,Screen.width,Screen.height),
			"おかえりなさい!\n"+
			"\n"+
			
			"\n"+
			"あなたがPower of Coinで購入したコインは\n" + Score.GetScoreBuy()+  " 枚です。"+"\n" +
			
			"あなたがPower of Coinを再開するまでに\n" +StateSystem.GetRegenNum()+ " 枚溜まりました。"+"\n" +
			"回復するコインの最大は\n"+StateSystem.GetCoinMax()+" 枚です。"+
			
			"\n"+
			"\n"+
			"現在アナタの獲得コインの枚数は\n"+
			Score.GetTotalScore() + " 枚です!"+
			"\n"+
			"\n",
		    gui_style);
		}
		// Puts alignment back to upper-left so later drawing with this style is not centered.
		gui_style.alignment = TextAnchor.UpperLeft;
	}

	public void Update()
	{
		if(help_flg){
			// Waits for the help to close, then starts the music that Start skipped on this path.
			if(!OnceHelp.On()){
				if(help){Destroy(help.gameObject);}
				MedalSound.BgmStart();
				Destroy(gameObject);
				ProjManage.SetGameInput();
				open_flg = false;
			}
		}else if(ButtonClick.CheckClick()) {
			if(help){Destroy(help.gameObject);}
			Destroy(gameObject);
			ProjManage.SetGameInput();
			open_flg = false;
		}
	}

};
