// Stand-in for the Melletia banner ad SDK component (MelletiaAd): no network. It rotates
// through a local list of ad types, draws its own banner as a label, asks before following a
// tapped banner, and logs the links it would open (MoreClickURL: the "more apps" page).
using UnityEngine;

public class MelletiaAd : MonoBehaviour
{
	public float screen_width;
	public float screen_height;

	// 広告ローテーション (サーバーの設定の代わり)
	static MelletiaAdConf.AdType[] s_AdList = new MelletiaAdConf.AdType[]{
		new MelletiaAdConf.AdType( MelletiaAdConf.eAdType.admob, 30.0f ),
		new MelletiaAdConf.AdType( MelletiaAdConf.eAdType.propead, 30.0f ),
	};

	static int s_UID = 0;			// アプリ番号 0 のままだと表示されない

	string m_PublisherID;
	int m_PosType;					// MelletiaBannerView.ePosType
	int m_HeightSize;				// バナー高さの上書き (0: 既定)
	bool m_ParentGate;				// リンクの前に保護者確認
	bool m_Show = false;
	bool m_Click = false;			// バナーが押され確認ダイアログ表示中
	Rect m_Rect;
	GUIStyle m_Style = new GUIStyle();

	public static void SetMelletiaUID( int uid )
	{
		s_UID = uid;
	}

	public static void MoreClickURL()
	{
		Debug.Log( "MelletiaAd: would open the more-apps page of app " + s_UID );
	}

	public void Create( string publisherId, int posType, int heightSize, bool parentGate )
	{
		m_PublisherID = publisherId;
		m_PosType = posType;
		m_HeightSize = heightSize;
		m_ParentGate = parentGate;
		CalcRect( heightSize );
	}

	// バナー位置: 320x50 を画面幅に合わせて整数倍, 高さ 0 以下は設定値か既定
	public void CalcRect( int heightSize )
	{
		if( heightSize <= 0 ) heightSize = m_HeightSize;
		int scale = (int)( screen_width / 320.0f );
		if( scale < 1 ) scale = 1;
		float w = 320 * scale;
		float h = ( heightSize > 0 ) ? heightSize : 50 * scale;
		int col = m_PosType % 3;	// Left / Center / Right
		float x = ( col == 0 ) ? 0.0f : ( ( col == 1 ) ? ( screen_width - w ) * 0.5f : screen_width - w );
		float y = ( m_PosType < 3 ) ? 0.0f : screen_height - h;	// Top / Bottom
		m_Rect = new Rect( x, y, w, h );
	}

	public void Show()
	{
		m_Show = true;
	}

	public void Hide()
	{
		m_Show = false;
	}

	// 毎フレーム: バナーのタップで確認ダイアログ, ダイアログ中の次のタップが返事
	public bool Exec()
	{
		if( m_Show && Input.GetMouseButtonDown( 0 ) ) {
			Vector3 p = Input.mousePosition;
			float py = screen_height - p.y;	// 左上原点へ
			bool inside = p.x >= m_Rect.x && p.x <= m_Rect.x + m_Rect.width && py >= m_Rect.y && py <= m_Rect.y + m_Rect.height;
			if( m_Click ) BannerJump( inside );
			else m_Click = inside;
		}
		return s_UID != 0;
	}

	public void Draw()
	{
		if( m_Show ) GUI.Label( m_Rect, "MelletiaAd (app " + s_UID + ")", m_Style );
		if( m_Click ) GUI.Label( new Rect( 0, screen_height * 0.4f, screen_width, screen_height * 0.2f ),
			"Open this ad's link?\nTap the banner again: yes / elsewhere: no", m_Style );
	}

	public bool IsBannerClick()
	{
		return m_Click;
	}

	// ダイアログを閉じる, true ならリンク先へ
	public void BannerJump( bool a_jump )
	{
		if( a_jump ) Debug.Log( "MelletiaAd: would open the banner's link (id " + m_PublisherID + ", app " + s_UID
			+ ( m_ParentGate ? ", after the parental gate" : "" ) + ")" );
		m_Click = false;
	}

	public MelletiaAdConf.AdType GetAdTypeFirst()
	{
		return s_AdList[0];
	}

	public MelletiaAdConf.AdType GetAdTypeNext( ref int idx )
	{
		idx = ( idx + 1 ) % s_AdList.Length;
		return s_AdList[idx];
	}
}
