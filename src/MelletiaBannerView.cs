/*
 * A single persistent MonoBehaviour rotates banner ads between an AdMob view driven through
 * AndroidAdMob and the MelletiaAd component on the same GameObject. Start copies settings from
 * MelletiaBannerViewIni, creates both banners, and leaves the state at None, so the first Update
 * fetches the first ad config from MelletiaAd. Update then counts m_ad_timer down and calls NextAd
 * when the timer goes negative or when MelletiaAd.Exec returns false. Disp then shows the one
 * banner that matches the new state. Static members forward to s_Instance and do nothing, or
 * return false, when it is null.
 */
using UnityEngine;
public class MelletiaBannerView : MonoBehaviour
{
	
	// 表示
	private bool m_admob_create = false;
	
	private int m_BannerHeightSize;	// バナー表示高さ
	
	private DeviceOrientation m_MelletiaDeviceOrientation; // デバイス向き
	
	private enum eAdmobIosState
	{
		Failed = 0,
		Success,
		Load,
	};
	
	public enum ePosType
	{
		TopLeft = 0,
		TopCenter,
		TopRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
	};
	
	public enum eSizeType
	{
		iAd_Portrait = 0,
		iAd_Landscape,
		AdMob_320x50,
		AdMob_300x250,
		AdMob_468x60,
		AdMob_728x90,
		MelletiaAd_320x50,
		MelletiaAd_728x90,
	};
	
	private string m_AdMobPublisherID;
	
	[SerializeField]
	private ePosType m_PosType = ePosType.BottomCenter;
	
	[SerializeField]
	private eSizeType m_SizeType_AdMob = eSizeType.AdMob_320x50;
	
	private MelletiaAd m_MelletiaAd;
	
	// 表示状態
	private enum eState
	{
		iAd = 0,
		AdMob,
		Melletia,
		None,
	};
	
	private eState m_State = eState.None;
	
	// 表示許可
	private bool m_visible = true;
	
	//-----------------
	static private MelletiaBannerView s_Instance = null;
	
	/// <summary>
	/// The first instance becomes s_Instance and survives scene loads, and later copies destroy
	/// their GameObject. Destroy is deferred to the end of the frame, so a copy still runs the rest
	/// of Awake. A MelletiaAd component must sit on the same GameObject.
	/// </summary>
	void Awake()
	{
		// 1.singleton-----------------------
		if( s_Instance == null )
		{
			s_Instance = this ;
			DontDestroyOnLoad( this.gameObject );
		}
		else
		{
			if( this != s_Instance )
			{
				Destroy (this.gameObject) ;
			}
		}
		
		// バナー表示 広告一覧
		m_MelletiaAd = this.gameObject.GetComponent<MelletiaAd>();
		
		// 画面解析度 取得
		m_MelletiaAd.screen_width = Screen.width;
		// These captured sizes feed GetRetinaScale, and SetResolution can replace them later.
		m_MelletiaAd.screen_height = Screen.height;
	}
	
	// Use this for initialization
	void Start ()
	{
		// iniからの設定値の受け取り
		m_AdMobPublisherID = MelletiaBannerViewIni.m_IniAdMobPublisherID_ANDROID;
		
		m_SizeType_AdMob	= MelletiaBannerViewIni.m_IniSizeType_AdMob;
		
		m_PosType			= MelletiaBannerViewIni.m_IniPosType;
		
		m_BannerHeightSize	= MelletiaBannerViewIni.m_IniBannerHeightSize;
		
		// The app number is set before Start_MelletiaAd creates the banner.
		MelletiaAd.SetMelletiaUID(MelletiaBannerViewIni.m_IniMelletiaAppliID);
		
		Start_iAd();
		// The AdMob view is created and made visible here, before any ad config has been chosen.
		Start_AdMob();
		Start_MelletiaAd();
		
		// m_State is still None, which Disp ignores, so nothing changes until the first Update.
		Disp(m_State);
	}
	void OnDestroy()
	{
		// A copy removed in Awake leaves the live banner's AdMob view alone.
		if( s_Instance == this ) AndroidAdMob.InVisible();
		
		// Every instance hides its own MelletiaAd, including a copy destroyed in Awake.
		m_MelletiaAd.Hide();
	}
	
	// 広告タイマー（次の広告を表示し始めるときの時間）
	private float m_ad_timer;
	
	// 広告一覧 何番目か
	private int m_ad_idx;
	
	
	// Update is called once per frame
	void Update()
	{
		// While hidden, the timer, the orientation check and Exec are all skipped.
		if( !m_visible )
		{
			return ;
		}
		
		if( m_State == eState.None )
		{
			// If GetAdTypeFirst returns null, the state stays None and this is retried every
			// frame.
			NextAd();
		}
		
		switch( m_State )
		{
		case eState.iAd :
			if( Update_iAd() == false )
			{
				// Zeroing the timer makes the switch happen in this same frame: 0 minus a
				// deltaTime of 0.016 gives -0.016, so NextAd runs below, unless a banner click
				// holds the timer at 0.
				m_ad_timer = 0.0f;
			}
			break;
		case eState.AdMob :
			// Recieve() == 1 counts as Success; otherwise Failed() == 0 counts as Load, meaning
			// still waiting; anything else hides the AdMob view and counts as Failed.
			eAdmobIosState admobState = Update_AdMob();
			if( admobState == eAdmobIosState.Failed )
			{
				m_ad_timer = 0.0f;
			}
			if( admobState == eAdmobIosState.Success )
			{
				// リクエストしている場合 / してない場合などは m_ad_timer はリセットしない
				// MelletiaAd 非表示
				m_MelletiaAd.Hide();
			}
			if( admobState == eAdmobIosState.Load )
			{
				// MelletiaAd 表示
				m_MelletiaAd.Show();
			}
			break;
		case eState.Melletia :
			break;
		}
		
		// バナー広告押したかどうかを判定
		if( IsBannerClick() == false ) // ダイアログが表示されたら止める
		{
			m_ad_timer -= Time.deltaTime;
		}
		
		// デバイスの向きチェック
		if( m_MelletiaDeviceOrientation != Input.deviceOrientation )
		{
			// The field starts at DeviceOrientation.Unknown, so any known orientation on the first
			// frame also triggers a recalculation.
			m_MelletiaDeviceOrientation = Input.deviceOrientation;
			
			bool flag = false;
			if( flag == false )
        	{
				// MelletiaAd サイズ初期化
				m_MelletiaAd.CalcRect( -1 );
			}
		}
		
		// A false Exec forces a switch whatever time is left; otherwise the config's time_sec
		// decides.
		if( m_MelletiaAd.Exec() == false )
		{
			NextAd();
		}
		else
		{
			if( m_ad_timer < 0.0f )
			{
				// バナー切り替え
				NextAd();
			}
		}
	}
	
	/// <summary>
	/// A lower GUI.depth draws on top, so the banner covers OnGUI output that uses a higher depth.
	/// </summary>
	void OnGUI()
	{
		// 最前面に表示
		GUI.depth = -1000;
		
		// MelletiaAd 描画
		m_MelletiaAd.Draw();
	}
	
	// iAdの初期化
	void Start_iAd()
	{
	}
	
	// iAd表示中処理
	bool Update_iAd()
	{
		return false;
	}
	
	// AdMobの初期化
	void Start_AdMob()
	{
		// The flag keeps the native view from being created twice; only DeleteAdMob_IOS clears it.
		if( m_admob_create )
		{
			return ;
		}
		
		// The size code is the AdMob size's position from 0 to 3; iAd and MelletiaAd size types
		// fall through and keep 0, the 320x50 code.
		int size = 0;
		
		switch(m_SizeType_AdMob)
		{
		case eSizeType.AdMob_320x50 :
			size = 0;
			break;
		case eSizeType.AdMob_300x250 :
			size = 1;
			break;
		case eSizeType.AdMob_468x60 :
			size = 2;
			break;
		case eSizeType.AdMob_728x90 :
			size = 3;
			break;
		}
		
		int pos = 0;
		
		// Each of the six positions maps to one vertical and one horizontal AndroidAdMob flag OR'd
		// together.
		switch( m_PosType )
		{
		case ePosType.TopLeft :
			pos = AndroidAdMob.TOP | AndroidAdMob.LEFT;
			break;
		case ePosType.TopCenter :
			pos = AndroidAdMob.TOP | AndroidAdMob.CENTER;
			break;
		case ePosType.TopRight :
			pos = AndroidAdMob.TOP | AndroidAdMob.RIGHT;
			break;
		case ePosType.BottomLeft :
			pos = AndroidAdMob.BOTTOM | AndroidAdMob.LEFT;
			break;
		case ePosType.BottomCenter :
			pos = AndroidAdMob.BOTTOM | AndroidAdMob.CENTER;
			break;
		case ePosType.BottomRight :
			pos = AndroidAdMob.BOTTOM | AndroidAdMob.RIGHT;
			break;
		}
		
		Debug.Log("admob create");
		AndroidAdMob.Create(pos,
			size,
			m_AdMobPublisherID );
		
		AndroidAdMob.Visible();
		
		m_admob_create = true;
	}
	
	// Admob表示中処理
	eAdmobIosState Update_AdMob()
	{
		if( AndroidAdMob.Recieve() == 1 )
		{
			return eAdmobIosState.Success;
		}
		
		if( AndroidAdMob.Failed() == 0 )
		{
			return eAdmobIosState.Load;
		}
		
		AndroidAdMob.InVisible();
		return eAdmobIosState.Failed;
	}
	
	// MelletiaAd
	void Start_MelletiaAd()
	{
		// The position is passed as the enum's ordinal, 0 for TopLeft up to 5 for BottomRight, and
		// the height override is 0 by default from the ini.
		m_MelletiaAd.Create(
			m_AdMobPublisherID,
			(int)m_PosType,
			m_BannerHeightSize,
			MelletiaBannerViewIni.m_IniMelletiaAdParentGate
		);
	}
	
	void NextAd()
	{
		MelletiaAdConf.AdType adConf = null;
		
		// From None the list starts over; otherwise GetAdTypeNext advances m_ad_idx by reference.
		if( m_State == eState.None )
		{
			// 未設定
			adConf = m_MelletiaAd.GetAdTypeFirst();
		}
		else
		{
			// 現在の状態から次の広告情報取得
			adConf = m_MelletiaAd.GetAdTypeNext( ref m_ad_idx );
		}
		
		// A null config leaves the state and the timer as they were.
		if( adConf != null )
		{
			// 状態切り替え
			
			if( adConf.ad_type == MelletiaAdConf.eAdType.iad )
			{
				m_State = eState.iAd;
			}
			else
			if( adConf.ad_type == MelletiaAdConf.eAdType.admob )
			{
				m_State = eState.AdMob;
			}
			else
			if( adConf.ad_type == MelletiaAdConf.eAdType.propead )
			{
				m_State = eState.Melletia;
			}
			
			Disp(m_State);
			
			// 切り替え時間を有効にする
			m_ad_timer = adConf.time_sec;
		}
	}
	
	/// <summary>
	/// None matches no branch, so both banners keep their current visibility.
	/// </summary>
	void Disp( eState a_state )
	{
		// 状態により
		// 表示
		// AdMob (MelletiaAd 非表示)
		// MelletiaAd(不透明)
		if( a_state == eState.iAd )
		{
			AndroidAdMob.InVisible();
			m_MelletiaAd.Hide();
		}
		
		if( a_state == eState.AdMob )
		{
			AndroidAdMob.Visible();
			m_MelletiaAd.Hide();
		}
		
		if( a_state == eState.Melletia )
		{
			AndroidAdMob.InVisible();
			m_MelletiaAd.Show();
		}
	}
	
	//AdMob for IOS delete
	void DeleteAdMob_IOS()
	{
		if( m_admob_create == false )
		{
			return ;
		}
		
		// Clearing the flag lets a later Start_AdMob call create the view again.
		m_admob_create = false;
	}
	
	//網膜ディスプレイのスケーリング
	float GetRetinaScale()
	{
		// Resolutions not listed below keep this default of 2.0.
		float retinaScale = 2.0f;
		
		int screenWidth = (int)m_MelletiaAd.screen_width;
		int screenHeight = (int)m_MelletiaAd.screen_height;
		
		//横長表示(landscape)の場合はwidthとheightを入れ変える
		if( screenWidth > screenHeight )
		{
			int temp = screenWidth;
			screenWidth = screenHeight;
			screenHeight = temp;
		}
		
		if( screenWidth == 320 && screenHeight == 480 ) //iPhoneシミュレータ
		{
			retinaScale = 1.0f;
		}
		else if( screenWidth == 640 && screenHeight == 960 ) 	//iPhone4
		{
			retinaScale = 2.0f;
		}
		else if( screenWidth == 640 && screenHeight == 1136 ) 	//iPhone5
		{
			retinaScale = 2.0f;
		}
		else if( screenWidth == 768 && screenHeight == 1024 ) 	//iPad
		{
			retinaScale = 1.0f;
		}
		
		return retinaScale;
	}
	
	static public bool IsBannerClick() // バナーを押したどうか trueの場合ダイアログを表示 falseの場合何もしない
	{
		// Returns false when there is no instance or it has no MelletiaAd.
		if(s_Instance == null){
			return false;
		}
		if( s_Instance.m_MelletiaAd != null )
		{
			return s_Instance.m_MelletiaAd.IsBannerClick();
		}
		return false;
	}
	
	static public void BannerJump( bool a_jump ) // trueの場合リンク出来る falseの場合出来ない
	{
		// Forwards to MelletiaAd only when an instance and its component both exist.
		if(s_Instance == null){
			return ;
		}
		if( s_Instance.m_MelletiaAd != null )
		{
			s_Instance.m_MelletiaAd.BannerJump( a_jump );
		}
	}
	
	
	//---
	
	// iAd 表示許可
	void iAdVisible( bool a_sw )
	{
		a_sw = a_sw;
	}
	
	// visible フラグセット
	void setVisible( bool a_sw )
	{
		// 広告表示
		m_visible = a_sw;
		
		// Hiding covers both banners at once, and Update returns early until they are shown again.
		// Showing again resets the state to None, so the next Update starts from the first ad
		// config rather than resuming.
		if( a_sw == false )
		{
			// 全部非表示
			AndroidAdMob.InVisible();
			m_MelletiaAd.Hide();
		}
		else
		{
			//前についていたバナーを表示する
			m_State = eState.None;
		}
	}
	
	static public void SetVisible( bool a_sw )
	{
		if(s_Instance == null){
			return ;
		}
		s_Instance.setVisible( a_sw );
	}
	
	static public bool IsVisible()
	{
		// Reports false when no instance exists, even though m_visible starts true.
		if(s_Instance == null){
			return false;
		}
		return s_Instance.m_visible;
	}
	
	static public void SetResolution( float w , float h )
	{
		if(s_Instance == null){
			return ;
		}
		if( s_Instance.m_MelletiaAd == null )
		{
			return ;
		}
		// Only the stored values change here; Update calls CalcRect only when the device
		// orientation changes.
		s_Instance.m_MelletiaAd.screen_width  = w;
		s_Instance.m_MelletiaAd.screen_height = h;
	}
	
}
