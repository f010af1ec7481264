using UnityEngine;
using System;

/// <summary>
/// Shop button drawn from the shared texture atlas; a tap runs state 1 (wait for tap), 2 (pressed
/// delay), 3 (reset).
/// </summary>
[Serializable]
public class StoreBtn : MonoBehaviour {

	Texture myFreeTex = null ;
	Material myMat = null ;
	
	//いろいろと(描画など)
	public StoreWindow StoreWin ;
	private int sx = 192 ;
	private int sy = 25 ;
	private int	size_x = 128 ;
	private int	size_y = 64 ;

	private float uv_sx = 0.25f ;
	private float uv_sy = 0.25f ;
	private float uv_sizex = 0.25f ;
	private float uv_sizey = 0.125f ;

	/// <summary>
	/// The tap area is inset by these offsets because the artwork does not fill its UV cell; they
	/// are scaled by device resolution in Start.
	/// </summary>
	private int t_offx = 36 ;	//テクスチャ絵柄の見た目の位置が、uv指定通りではないゆえ
	private int t_offy = 16 ;

	int		push_flg ;	//押して分岐しているかどうか

	int		state ;		//移動演出その他

	int		hide ;		//みえる・みえない設定

	float tim ;			//演出に使用

	// Use this for initialization
	virtual public void Start () {
		myFreeTex = CommonObject.GetTexture() ;
		myMat = CommonObject.GetMaterial() ;
		push_flg = 0 ;
		state = 1 ;
		hide = 0 ;

		//値の修正・最初に行う　
		tim=0;
		//デバイス補正
		size_x = (int)( size_x * DeviceInfo.ResolutionWidth ) ;
		size_y = (int)( size_y * DeviceInfo.ResolutionHeight ) ;
		t_offx = (int)( t_offx * DeviceInfo.ResolutionWidth ) ;
		t_offy = (int)( t_offy * DeviceInfo.ResolutionHeight ) ;
		//値補正
		sy = (int)( 2.5f * DeviceInfo.ResolutionHeight ) ;
		// Right-aligns the button: sx plus size_x equals the screen width.
		sx = Screen.width - size_x ;
	}//end Start ;
	
	//表示処理
	virtual public void OnGUI () {
		GUI.depth = 9;
		if (Event.current.type == EventType.Repaint)
		{
			// 一度だけペイントします
			if( ProjManage.CheckMainGameInput() != 0 ) {
				Graphics.DrawTexture(new Rect ( sx, sy, size_x, size_y ),myFreeTex
			     ,new Rect( uv_sx,uv_sy, uv_sizex, uv_sizey ),0,0,0,0,myMat ) ;
			}
		}
	}//end OnGUI ;

	// Update is called once per frame
	virtual public void Update () {
		switch(state)
		{
		case 1 : PushBtn() ; break ;
		case 2 : PushWait() ; break ;
		case 3 : BtnClear() ; break ;
		}//end switch
	}//end void Update ;

	//押したかどうか
	virtual public void PushBtn()
	{
		if(Input.GetButtonDown ("Fire1") ) {
			if( ProjManage.CheckMainGameInput() != 0 ) { //main
				Vector3 mp ;
				mp = new Vector3() ;
				// Mouse y grows upward, GUI y grows downward, so it is flipped before comparing
				// with sx and sy.
				mp = Input.mousePosition ; //左下が0,0
				mp.y = Screen.height - mp.y ;
				//y軸
				if( CheckPush( mp ) )
				{
					MedalSound.ButtonMain() ;
					state = 2 ;
					// Nudges the button left and down for a pressed look; PushWait undoes the same
					// amounts, so the two must stay equal.
					sx -= (int)(4 * DeviceInfo.ResolutionWidth) ;
					sy += (int)(4 * DeviceInfo.ResolutionWidth) ;
					// About a quarter second of pressed look before the window opens.
					tim = 0.25f ;
				}//end if
			}//end if
		}//end if
	}//end PushBtn ;

	//押した位置(左上が0,0)がボタンの上か。打ち出しもこれで避ける
	virtual public bool CheckPush( Vector3 mp )
	{
		return !(sx+t_offx > mp.x ) && !(sx+t_offx+(size_x-t_offx) < mp.x) && //X
		   	!(sy+t_offy > mp.y ) && !(sy+t_offy+(size_y-t_offy*2) < mp.y) ; //Y
	}//end CheckPush ;

	//押せたらすこしまつ
	virtual public void PushWait()
	{
		tim -= Time.deltaTime ;
		if(tim <= 0)
		{
			//ポップアップ
			push_flg = 1 ;

		
			state = 3 ;
			sx += (int)(4 * DeviceInfo.ResolutionWidth) ;
			sy -= (int)(4 * DeviceInfo.ResolutionWidth) ;

			//生成して
			Vector3 pos = new Vector3(0,0,0) ;
			StoreWindow window = null ;
			// A new window is instantiated on every press; nothing here prevents duplicates.
			window = (StoreWindow)Instantiate(StoreWin, pos, Quaternion.identity) ;
			window.gameObject.SetActive(true) ;

		}//end if
	}

	//もとに戻す
	virtual public void BtnClear()
	{
		state = 1 ;
		push_flg = 0 ;
	}//end BtnClear ;


	//左上の位置を基準に中央の座標を出す
	virtual public Vector3 GetBtnCenter()
	{
		var vec = new Vector3();
		// Uses 0.75 of the width, not half, so the point sits right of the geometric center.
		vec.x = sx + size_x * 0.75f;
		vec.y = sy + size_y * 0.5f;
		vec.y = Screen.height - vec.y;
		return vec;
	}//end GetBtnCenter ;

	virtual public void Main() {
	}//end void Main ;
}//end class
