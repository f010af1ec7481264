using UnityEngine;

using System;

/// <summary>
/// Help button: a tap switches input to option mode and opens the help overlay; the overlay is
/// removed once it reports it is finished.
/// </summary>
[Serializable]
public class HelpBtn : MonoBehaviour {

	Texture tex ;
	Rect uv = new Rect( 640,384,64,64) ;
	Rect pos ;
	public OnceHelp help_prefab ;
	OnceHelp help ;
	// Use this for initialization
	virtual public void Start () {
		//テクスチャ
		tex = CommonObject.GetTexture() ;

		// The UV is given in pixels from the top left and converted to the form DrawTexture
		// expects.
		uv = Util.ConvLT2LB(uv,tex) ;

		// Position is a fraction of the screen, but the size is scaled by device resolution.
		pos.x = Screen.width*0.9f ;
		pos.y = Screen.height*0.7f ;
        pos.width  = 32 * DeviceInfo.ResolutionWidth;
        pos.height = 32 * DeviceInfo.ResolutionHeight;
	}//end Start ;

	virtual public void OnGUI () {
		GUI.depth = 3;
		if (Event.current.type == EventType.Repaint){
			if( ProjManage.CheckMainGameInput() != 0 )Graphics.DrawTexture(pos,tex,uv,0,0,0,0,null) ;
		}//end if ;
	}//end OnGUI ;

	// Update is called once per frame
	virtual public void Update () {
		//アイテム紹介中
		if( help != null )
		{
			// While the overlay is still active, taps are not checked here.
			if( OnceHelp.On() ) return ;
			// Main-game input comes back before the overlay is destroyed; with help still
			// non-null, this step repeats each frame until it is gone.
			ProjManage.SetGameInput() ;
			Destroy(help.gameObject) ;
		}//end if ;

		if(Input.GetButtonDown ("Fire1")) {
			if( ProjManage.CheckMainGameInput() != 0 ) { //main
				//タッチされた位置を取得
				Vector3 mp = Input.mousePosition ; //左下が0,0
				mp.y = Screen.height - mp.y ;
				if( CheckPush( mp ) )
				{//押し判定
					ProjManage.SetOptionInput() ;
					help = (OnceHelp)Instantiate( help_prefab, Vector3.zero, Quaternion.identity ) ;
				}//end if
			}//end if
		}//end if
	}//end Update ;

	//押した位置(左上が0,0)がボタンの上か。打ち出しもこれで避ける
	virtual public bool CheckPush( Vector3 mp )
	{
		return !(mp.x < pos.x) && !(mp.x > pos.x + pos.width) &&
			   	!(mp.y < pos.y) && !(mp.y >  pos.y + pos.height) ;
	}//end CheckPush ;

	virtual public void Main() {
	}//end void Main ;
}//end class
