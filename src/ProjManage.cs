/*
 * Holds app-wide static state: the current input mode, which screens set and test through paired
 * Set and Check methods, plus flags for payments, ads and music. Awake turns removeAds on when
 * paidflg is 1, resets the input mode to 0 and caps the frame rate at 30. Start keeps the screen
 * awake, and pause and quit hand sleep control back to the system. GameInput has no initializer
 * and defaults to 0, the same value Awake gives input_mode, so right after Awake
 * CheckMainGameInput returns 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjManage : MonoBehaviour
{
	public static int	TitleInput = 1;
	public static int 	OptionInput = 4;
	public static int 	HelpInput = 2;
	public static int 	MoreInput = 3;
	public static int 	canmakePayment = 1;

	public static int	input_mode;
	public static int	GameInput;

	public static int	debug;
	public static int 	paidflg;
	public static int 	removeAds;
	public static int	enemy_hp;
	
	public static int 	purchase_test;

	public static int	bgm_off;

	public virtual void Awake()
	{
		if(paidflg == 1)	removeAds = 1;
		input_mode = 0;
		Application.targetFrameRate = 30;
	}	

	// Use this for initialization
	public virtual void Start () {
		iOSMesWindow.Initialize();
		// Music already playing from the device sets bgm_off to 1 at startup.
		if( iOSMusicPlayer.IsMusicPlay() == 1 ) bgm_off = 1;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public virtual void Update ()
	{
		// Recomputed each frame: payments are on only in the Windows or macOS editor and on
		// Android.
		canmakePayment = 0;
	
	    if ( Application.platform == RuntimePlatform.WindowsEditor	) canmakePayment = 1;
		if ( Application.platform == RuntimePlatform.OSXEditor		) canmakePayment = 1;
		if ( Application.platform == RuntimePlatform.Android		) canmakePayment = 1;
	}

	public virtual void OnApplicationQuit()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	
	public virtual void OnApplicationPause(bool pause)
	{
		// Lets the screen dim while paused and keeps it awake while playing.
		if(pause)	Screen.sleepTimeout = SleepTimeout.SystemSetting;
		else		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public static void SetTitleInput()
	{
		input_mode = TitleInput;
	}
	
	/// <summary>
	/// Game input resumes time; option input below pauses it with timeScale 0.
	/// </summary>
	public static void SetGameInput()
	{
		input_mode = GameInput;
		Time.timeScale = 1.0f;
	}

	public static void SetOptionInput()
	{
		input_mode = OptionInput;
		// Zero timeScale halts time-scaled motion until SetGameInput restores it to 1. The help,
		// more and title setters leave timeScale as it is, so a pause carries over into them.
		Time.timeScale = 0.0f;
	}

	public static void SetHelpInput()
	{
		input_mode = HelpInput;
	}

	public static void SetMoreInput()
	{
		input_mode = MoreInput;
	}

	/// <summary>
	/// Each Check method returns 1 when input_mode equals that mode's value and 0 otherwise.
	/// </summary>
	public static int CheckTitleInput()
	{
		if(input_mode != TitleInput) return 0;
		else						 return 1;
	}

	public static int CheckMainGameInput()
	{
		if(input_mode != GameInput) return 0;
		else						 return 1;
	}

	public static int CheckOptionInput()
	{
		if(input_mode != OptionInput) return 0;
		else						 return 1;
	}

	public static int CheckHelpInput()
	{
		if(input_mode != HelpInput) return 0;
		else						return 1;
	}
	
	public static int CheckMoreInput()
	{
		if(input_mode != MoreInput) return 0;
		else						return 1;
	}
	
	public virtual void Main(){}	
}
