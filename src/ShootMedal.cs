using UnityEngine;

/// <summary>
/// The medal launcher: a press on the board (or the bot's shot point) spends a coin and drops a pawn
/// medal at the back of the board, its x following the press. The level-up bonus turns rapid fire
/// on for rapid_sec seconds; then a held press shoots every 0.1 seconds, the bot's rapid interval.
/// </summary>
[System.Serializable]
public class ShootMedal : MonoBehaviour {

	//連射の秒数
	public float rapid_sec = 20;

	//自分の押し判定を持つボタン
	public StoreBtn store_btn;
	public VacumBtn vacum_btn;
	public HelpBtn help_btn;

	int		push_flg ;	//盤面を押しているか
	float	shoot_tim ;	//次の連射までの時間

	[System.NonSerialized]
	public static bool rapid_flag;
	//連射の残り時間
	[System.NonSerialized]
	public static float rapid_time;
	[System.NonSerialized]
	public static ShootMedal myObj;

	#region MonoBehaviour methods

	public virtual void Awake()
	{
		myObj = (ShootMedal)gameObject.GetComponent( typeof(ShootMedal) );
		rapid_flag = false;
		rapid_time = 0;
	}

	/// <summary>
	/// Counts the rapid fire time down and turns it off once it runs out.
	/// </summary>
	public virtual void Update()
	{
		if( ProjManage.CheckMainGameInput() != 0 ){
			if( BOT.Use() ) BotShoot();
			else TouchShoot();
		}

		if( !rapid_flag ) return;

		rapid_time -= Time.deltaTime;
		if( rapid_time <= 0 ){
			rapid_time = 0;
			rapid_flag = false;
		}
	}

	#endregion

	#region instance methods

	/// <summary>
	/// A press off the buttons shoots at once; while rapid fire runs, holding it shoots again every
	/// 0.1 seconds.
	/// </summary>
	public virtual void TouchShoot()
	{
		if( Input.GetButtonDown("Fire1") ){
			Vector3 mp = Input.mousePosition ; //左下が0,0
			mp.y = Screen.height - mp.y ;
			push_flg = 1;
			if( store_btn.CheckPush( mp ) || help_btn.CheckPush( mp ) ) push_flg = 0;
			if( VacumBtn.CheckHide() == 0 && vacum_btn.CheckPush( mp ) ) push_flg = 0;
			if( push_flg == 0 ) return;

			shoot_tim = 0.1f;
			Shoot( Input.mousePosition );
		}
		else if( push_flg == 1 && Input.GetButton("Fire1") && rapid_flag ){
			shoot_tim -= Time.deltaTime;
			if( shoot_tim <= 0 ){
				shoot_tim = 0.1f;
				Shoot( Input.mousePosition );
			}
		}
	}

	/// <summary>
	/// The bot's point: zero while it cools down, x 10000 while it holds its fire.
	/// </summary>
	public virtual void BotShoot()
	{
		Vector3 pos = BOT.GetShootPos();
		if( pos == Vector3.zero || pos.x == 10000f ) return;
		Shoot( pos );
	}

	/// <summary>
	/// Spends a coin and drops a pawn medal where StageManage's stream drops, its x taken 15 units
	/// along the ray through the screen point, as VacumEffect places its effect. No coin, no medal.
	/// </summary>
	public virtual void Shoot( Vector3 screen_pos )
	{
		if( Score.GetTotalScore() <= 0 ){
			MedalSound.NoCoinShoot();
			return;
		}
		Score.ScoreCount( -1 );
		MedalSound.CoinShoot();

		Ray ray = Camera.main.ScreenPointToRay( screen_pos );
		Vector3 pos = new Vector3( (ray.origin + ray.direction * 15.0f).x, 10, 13 );
		Instantiate( StageManage.myObj.medal, pos, Quaternion.identity );
	}

	#endregion

	#region style methods

	/// <summary>
	/// Starts rapid fire; a second bonus while it runs starts the full time again.
	/// </summary>
	public static void RapidFire()
	{
		rapid_flag = true;
		rapid_time = myObj.rapid_sec;
	}

	public static bool GetRapidFlag()
	{
		return rapid_flag;
	}

	#endregion
}
