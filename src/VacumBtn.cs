using UnityEngine;
using System;

/// <summary>
/// Vacuum power-up button. It is hidden until On or Restart runs, then cycles through state 1 (wait
/// for tap), 2 (short delay), 3 (spin and shrink) and back to 0.
/// </summary>
[Serializable]
public class VacumBtn : MonoBehaviour {

	Texture VacumTex = null ;
	Material mat = null ;
	
	//いろいろと(描画など)
	private int sx = 1 ;
	private int sy = 54 ;
	private int	base_sx ;
	private int base_sy ;
	private int size_x = 64 ;
	private int size_y = 64 ;
	private int	base_sizex ;
	private int base_sizey ;
	
	private float uv_sx = 0.75f ;
	private float uv_sy = 0.5f ;
	private float uv_sizex = 0.125f ;
	private float uv_sizey = 0.125f ;
	
	int VacumOn ;	//ボタンまた右下クリック、猫前がONになる

	int		push_flg ;	//押して分岐しているかどうか

	int		state ;		//移動演出その他

	/// <summary>
	/// Counted in physics steps, not seconds.
	/// </summary>
	int tim ;		//他のボタンとくらべて処理を遅らせるのに使う

	//掃除機回転処理
	float setrottim ;	//渡された時間を格納
	/// <summary>
	/// Remaining physics steps of the spin, compared with setrottim to get the shrink ratio.
	/// </summary>
	float	rottim ;	//掃除機が画像をみせておく時間
	float	rotang ;	//今どれだけまわっているか

	//掃除機の起動フラグ
	[NonSerialized]
	public static bool vcm_flg = false;
	
	//掃除機が起動されていない間の時間
	[NonSerialized]
	public static int vcm_time = 0;

	int hide ;		//見えない時もある

	[NonSerialized]
	public static VacumBtn MyObj ;

	// Use this for initialization
	virtual public void Awake () {
		// Static handle used by the static methods; with more than one instance, the last one to
		// wake wins.
		MyObj = (VacumBtn)gameObject.GetComponent("VacumBtn") ;
	}//end Awake ;

	/// <summary>
	/// Awake must have set MyObj before On or Restart run here.
	/// </summary>
	virtual public void Start () {
		//生成時に処理
		VacumTex = CommonObject.GetTexture() ;
		mat = CommonObject.GetMaterial() ;

		//デバイス補正
		sx = (int)( sx * DeviceInfo.ResolutionWidth ) ;
		sy = (int)( sy * DeviceInfo.ResolutionHeight ) ;
		size_x = (int)( size_x * DeviceInfo.ResolutionWidth ) ;
		size_y = (int)( size_y * DeviceInfo.ResolutionHeight ) ;
		
		//移動用にオリジナル保持 ;
		base_sx = sx;
		base_sy = sy;
		base_sizex = size_x;
		base_sizey = size_y;
		
		//いれておくと100%表示されるかどうか
		hide = 1 ;
		
		//掃除機の回転角度
		rotang = 0;

		VacumOn =0 ; //18タグがこれに代わる
	
		//いろいろ時間
		rottim = 0 ;
									   
		push_flg = 0 ;				 
		state = 0 ;
		
		//無害化掃除機の処理よばれた時の処理　（掃除機の時間）
		
		if(vcm_flg)
		{
			// 30 seconds in physics steps; for example, a 0.02 step gives 1500.
			On ( (int)(30 / Time.fixedDeltaTime) ) ;
		}
		else if(vcm_time > 0)
		{
			// Resumes a saved run with vcm_time steps left out of a full 30 seconds, so the size
			// shrinks from the right point.
			Restart(vcm_time,(int)(30 / Time.fixedDeltaTime)) ;
		}//end if
	}//end Start ;
	
	//表示処理
	virtual public void OnGUI () {
		if (Event.current.type == EventType.Repaint)
		{
			if( hide == 0 && ProjManage.CheckMainGameInput() != 0 ){
				Graphics.DrawTexture(new Rect ( sx, sy, size_x, size_y),VacumTex
				                     ,new Rect( uv_sx,uv_sy, uv_sizex, uv_sizey ),0,0,0,0,mat ) ;
			}//end if
		}//end if
	}//end OnGUI ;

	// FixedUpdate is called once per physics step
	virtual public void FixedUpdate () {
		switch(state)
		{
		// Idle state: each step restores the base size and position and keeps the button hidden.
		case 0 : 
			size_x = base_sizex ;
			size_y = base_sizey ;
			sx = base_sx ;
			sy = base_sy ;
			push_flg = 0 ;
			hide = 1 ;
			break ;
		case 1 : PushBtn() ; break ;
		case 2 : PushWait() ; break ;
		case 3 : Rot() ; break ;
		}//end switch
	}//end void FixedUpdate ;

	//押したかどうか
	virtual public void PushBtn()
	{
		float tim_v ;
		tim_v = 10 ;
		//入力受け故
		if(Input.GetButtonDown ("Fire1") ) {
			Vector3 mp ;
			mp = new Vector3() ;
			mp = Input.mousePosition ; //左下が0,0
			mp.y = Screen.height - mp.y ;
			//y軸			
			if( CheckPush( mp ) )
			{
				state=2 ;
				VacumOn=1 ; //18がこれに
				
				tim=(int)tim_v ;
				//描画位置調整
				size_x = (int)(size_x - size_x/2f) ;
				size_y = (int)(size_y - size_y/2f) ;
				sx = base_sx ;
				sx = (int)(sx + ((base_sizex - size_x)/2f)) ;
				sy = base_sy ;
				sy = (int)(sy + ((base_sizey - size_y)/2f)) ;
			
				vcm_flg=false;
			}//end if
		}//end if
	}//end PushBtn ;

	//押した位置(左上が0,0)がボタンの上か。打ち出しもこれで避ける
	virtual public bool CheckPush( Vector3 mp )
	{
		return !(sx > mp.x ) && !(sx+size_x < mp.x) &&
			   !(sy > mp.y ) && !(sy+size_y < mp.y) ;
	}//end CheckPush ;

	//押せたらすこしまつ
	virtual public void PushWait()
	{
		// Ten physics steps of pressed look; tim_v sets the length.
		tim = tim-1 ;
		if(tim <= 0)
		{
			//ポップアップ
			PopUpManage2.CreatePopUp((int)ePopUp.POWER_OF_CYCLONE) ;
			//SE起動
			MedalSound.VacumStart() ;
			push_flg = 1 ;
			//描画位置調整
			size_x = base_sizex ;
			size_y = base_sizey ;
			sx = base_sx ;
			sy = base_sy ;
			state++ ;
		}//end if
	}//end PushWait ;

	virtual public void Rot()
	{
		//掃除機中心
		rotang += 10.1f ;
		MyObj.transform.eulerAngles = new Vector3(rotang,0,rotang) ;
		rottim -- ;

		if(rottim <= 0)
		{
			//掃除機演出を終わる
			VacumOn =0 ;
			state = 0 ;
		}//end if	


		// Size shrinks linearly with the time left; for example, half the time left gives half the
		// size. setrottim must not be zero.
		size_x = (int)( base_sizex * (rottim/setrottim) ) ;
		size_y = (int)( base_sizey * (rottim/setrottim) ) ;
		
		sx = base_sx ;
		sx = (int)(sx + ((base_sizex - size_x)/2f)) ;
		sy = base_sy ;
		sy = (int)(sy + ((base_sizey - size_y)/2f)) ;
	}//end Rot ;

	//スタートさせる
	public static void On(int frame){
		MyObj.state=1 ;
		MyObj.rottim = frame ;
		MyObj.setrottim = frame ;
		
		// Only shows the button and waits for a tap; the power-up starts on the press.
		MyObj.hide = 0;

		//掃除機ボタンを表示して、押しても無反応にさせる
		MyObj.VacumOn = 0 ;
		vcm_flg = true ;
	}//end On ;
	
	//起動状態でスタートさせる
	public static void Restart(int frame, int max)
	{
		MyObj.state=3 ;
		MyObj.rottim = frame ;
		MyObj.setrottim = max ;
		MyObj.hide = 0 ;
		MyObj.VacumOn =1 ;
		vcm_flg = false ;
		MyObj.push_flg = 1 ;
	}//end ReStart ;
	
	
	//起動しているか
	public static int CheckOn() {
		return MyObj.VacumOn ;
	}//end CheckOn ;

	//ボタンが見えるか
	public static int CheckHide() {
		if(MyObj.hide == 0) return 0 ;

		return 1;
	}//end CheckHide ;

	//掃除機フラグ
	public static bool GetVacumFlag()
	{
		return vcm_flg;
	}//end GetVacumFlag ;
	//掃除機を使っているかどうか
	public static int GetState()
	{
		return MyObj.state ;
	}//end GetState;
	//掃除機の残り時間
	public static float GetVacumTime()
	{
		return MyObj.rottim ;
	}//end GetVacumTime;
	//掃除機のセット
	public static void SetVacumFlag( bool flg )
	{
		vcm_flg = flg ;
	}//end SetVacumFlag ;
	public static void SetRestart( int time )
	{
		vcm_time = time ;
	}//end SetRestart ;

	//左上の位置を基準に中央の座標を出す
	virtual public Vector3 GetBtnCenter()
	{
		Vector3 vec = new Vector3();
		vec.x = sx + size_x * 0.5f;
		vec.y = sy + size_y * 0.5f;
		vec.y = Screen.height - vec.y;
		return vec;
	}//end GetBtnCenter ;

	
	virtual public void Main() {
	}//end void Main ;
}//end class
