using UnityEngine;
using System;

[System.Serializable]
public class StateSystem : MonoBehaviour {
	[System.NonSerialized]
	public static int exp;
	
	[NonSerialized]
	public static int coin_buy;
	
	[NonSerialized]
	public static int save_flg;
	
	private int restore_state;
	private float restore_wait;
	
	[NonSerialized]
	public static int more_year;
	[NonSerialized]
	public static int more_month;
	[NonSerialized]
	public static int more_day;
	[NonSerialized]
	public static int more_hour;
	[NonSerialized]
	public static int more_minute;
	
	[NonSerialized]
	public static int year;
	[NonSerialized]
	public static int day_of_year;
	[NonSerialized]
	public static int hour;
	[NonSerialized]
	public static int minute;
	
	[NonSerialized]
	public static int level_up_bonus_num;
	
	[NonSerialized]
	public static int vacum_on;
	[NonSerialized]
	public static int vacum_state;
	[NonSerialized]
	public static int vacum_time;
	
	[NonSerialized]
	public static int regen_num;
	
	
	[System.NonSerialized]
	public static StateSystem stateObj;
	
	[System.NonSerialized]
	public static int shop_info;
	
	private float time_inter;
	
	public StateSystem () {
		restore_state = 10;
		restore_wait = 30;
	}
	
	[NonSerialized]
	public static int level = (1);
	
	[NonSerialized]
	public static int exp_max = (10);
	
	[NonSerialized]
	public static int coin = (60);
	
	[NonSerialized]
	public static int coin_max = (60);
	
	[NonSerialized]
	public static int regen_minute = (9);
	
	public virtual void Awake () {
		stateObj = (StateSystem)gameObject.GetComponent(typeof(StateSystem));
		useGUILayout = false;
		
		
		// load data
		Load();
		
		
		// set data
		Score.score = coin;
		Score.score_buy = coin_buy;
		Exp.level = level;
		Exp.exp = exp;
		Exp.exp_max = exp_max;
		Exp.exp_bonus_num = level_up_bonus_num;
		if ( vacum_on != 0 ) {
			VacumBtn.SetVacumFlag( true );
		}
		else {
			if ( vacum_state == 3 ) {
				VacumBtn.SetRestart( vacum_time );
			}
		}
		
		Debug.Log("state start" );
		AddBackGroundCoin();
			
		time_inter = 0;
		restore_state = 10;
		if ( save_flg == 0 ) {
			#if ( UNITY_ANDROID )
				Debug.Log("Android Restore");
				restore_state = 0;
				restore_wait = 30.0f;
			#endif
		}
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		if ( QuabeviaTapjoy.GetPointsSuccess() ) {
			Score.score_buy += QuabeviaTapjoy.GetCoin();
			Debug.Log( "tapjoy coin : " + QuabeviaTapjoy.GetCoin() );
			Save();
			QuabeviaTapjoy.Reset();
		}
		
		time_inter += Time.deltaTime;
		if ( time_inter >= 60 * 1 ) {
			time_inter = 0;
			Save();
		}
		
		
		if ( Application.platform == RuntimePlatform.Android && Input.GetKey( KeyCode.Escape ) ) {
			Save();
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Application.Quit();
		}
	}
	
	public virtual void OnApplicationPause ( bool pause ) {
		if ( pause ) {
			Save();
		}
	}
	
	public virtual void Save () {
		coin = Score.score;
		coin_buy = Score.score_buy;
		exp = Exp.exp;
		exp_max = Exp.exp_max;
		level = Exp.level;
		level_up_bonus_num = Exp.exp_bonus_num;
		if ( VacumBtn.GetVacumFlag() ) vacum_on = 1;
		else vacum_on = 0;
		vacum_state = VacumBtn.GetState();
		vacum_time = (int)VacumBtn.GetVacumTime();
		
		SaveDateTime();
		FileManager file_manager = (FileManager)this.gameObject.GetComponent( typeof( FileManager ) );
		file_manager.Save();
	}
	
	public virtual void Load () {
		FileManager file_manager = (FileManager)this.gameObject.GetComponent( typeof( FileManager ) );
		file_manager.Load();
		
		// if load error
		if ( file_manager.CheckLoadErr() != 0 ) {
			Debug.Log( "file load error" );
			Clear();
		}
		else {
			Debug.Log( save_flg );
			Debug.Log( "load success" );
		}
	}
	
	public virtual void Clear () {
		coin = 60;
		coin_max = 60;
		
		exp = 0;
		exp_max = 10;
		level = 1;
		level_up_bonus_num = 0;
		vacum_on = 1;
		vacum_state = 0;
		vacum_time = 0;
		save_flg = 0;
		shop_info = 0;
		
		more_year = 0;
		
		Score.score = coin;
		Exp.exp = exp;
		Exp.level = level;
		Exp.exp_max = exp_max;
		Exp.exp_bonus_num = level_up_bonus_num;
		
		DateTime date = DateTime.Now;
		year = date.Year;
		day_of_year = date.DayOfYear;
		hour = date.Hour;
		minute = date.Minute;
		
		
		if ( ProjManage.paidflg == 1 ) {
			ProjManage.removeAds = 1;
			QuabeviaAdManage.RemoveAd();
			QuabeviaAdManage.AllAdHide();
		}
	}
	
	public static void AddBackGroundCoin () {
		int all_coin= Score.score;
		if ( Score.score < coin_max ) {
			regen_num = BackGroundRegen();
			if ( regen_num > 0 ) {
				if ( coin_max - Score.score > 0 ) {
					if ( regen_num > coin_max - Score.score ) {
						regen_num = coin_max - Score.score;
					}
				}
				else {
					regen_num = 0;
				}
			}
			else {
				regen_num = 0;
			}
			Score.score += regen_num;
			if ( Score.score > coin_max ) {
				Score.score = coin_max;
			}
		}
	}
	
	public static int BackGroundRegen () {
		int regen_num;
		
		int regen_pow = PrizeManage.CheckPrizeEffectNum( (int)ePrize.Boots );
		if ( regen_pow >= PrizeManage.prize_level_max ) {
			regen_minute = 3;
		}
		else if ( regen_pow > 0 ) {
			regen_minute = 5;
		}
		else {
			regen_minute = 8;
		}
		
		DateTime nowdate = DateTime.Now;
		int elapsed = 0;
		regen_num = 0;
		
		elapsed = nowdate.Year - year;
		regen_num = regen_num + ( elapsed * 365 * 24 * 60 / regen_minute );
		
		elapsed = nowdate.DayOfYear - day_of_year;
		regen_num = regen_num + ( elapsed * 24 * 60 / regen_minute );
		
		elapsed = nowdate.Hour - hour;
		regen_num = regen_num + ( elapsed * 60 / regen_minute );
		
		elapsed = nowdate.Minute - minute;
		regen_num = regen_num + ( elapsed / regen_minute );

		if ( regen_num < coin_max ) {
			return regen_num;
		}
		return coin_max;
	}
	
	public virtual void OnApplicationQuit () {
		Debug.Log( "quit save" );
		Save();
	}
	
	public static void GameSave () {
		stateObj.Save();
	}
	
	public static void GameLoad () {
		stateObj.Load();
	}
	
	public static void AddCoinMax () {
		coin_max += 3;
	}
	
	public static int GetCoinMax () {
		return coin_max;
	}
	
	public static int CheckCoinPos () {
		return save_flg;
	}
	
	public static int GetRegenNum () {
		return regen_num;
	}
	
	public static void SaveDateTime () {
		DateTime date = DateTime.Now;
		year = date.Year;
		day_of_year = date.DayOfYear;
		hour = date.Hour;
		minute = date.Minute;
	}
	
	public static void DebugLog () {
		Debug.Log( "more_year : " + more_year );
		Debug.Log( "more_month : " + more_month );
		Debug.Log( "more_day : " + more_day );
		Debug.Log( "more_hour : " + more_hour );
		Debug.Log( "more_minute : " + more_minute );
		Debug.Log( "shop_info : " + shop_info );
		
		Debug.Log( "level : " + level );
		Debug.Log( "exp : " + exp );
		Debug.Log( "exp_max : " + exp_max );
		Debug.Log( "coin : " + coin );
		Debug.Log( "coin_buy : " + coin_buy );
		Debug.Log( "coin_max : " + coin_max );
		Debug.Log( "level_up_bonus_num : " + level_up_bonus_num );
		Debug.Log( "vacum_on : " + vacum_on );
		Debug.Log( "vacum_state : " + vacum_state );
		Debug.Log( "vacum_time : " + vacum_time );
		Debug.Log( "year : " + year );
		Debug.Log( "day_of_year : " + day_of_year );
		Debug.Log( "hour : " + hour );
		Debug.Log( "minute : " + minute );
	}
}
