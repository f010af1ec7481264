using UnityEngine;

/// <summary>
/// Static settings read by MelletiaBannerView.Start. They must be assigned before that runs.
/// </summary>
public class MelletiaBannerViewIni
{
	// 外部からの設定 ---------------------------------------
	public static int	m_IniMelletiaAppliID = 6;	// MelletiaAd 自分のアプリ番号 0 のままだと表示されない
	
	public static MelletiaBannerView.ePosType m_IniPosType = MelletiaBannerView.ePosType.BottomCenter; //!< 表示位置
	
	public static bool m_IniBannerHeightiAdAdjust = true; //!< BANNERの高さを設定値に切り替える true:切り替え false:切り替えない。Portrait:90固定,Landscape:50固定 iAdでは使用していない
	
	public static string m_IniAdMobPublisherID_IOS = "YOUR_ADMOB_IOS_AD_UNIT_ID";
	/// <summary>
	/// Used both for AdMob creation and passed to MelletiaAd.Create.
	/// </summary>
	public static string m_IniAdMobPublisherID_ANDROID = "YOUR_ADMOB_ANDROID_AD_UNIT_ID";

	// iAd
	
	public static int m_IniBannerHeightSize = 0; //!< バナーサイズの上書き
	
	public static MelletiaBannerView.eSizeType m_IniSizeType_iAd = MelletiaBannerView.eSizeType.iAd_Portrait;
	
	public static MelletiaBannerView.eSizeType m_IniSizeType_AdMob = MelletiaBannerView.eSizeType.AdMob_320x50;
	
	public static MelletiaBannerView.eSizeType m_IniSizeType_MelletiaAd = MelletiaBannerView.eSizeType.MelletiaAd_320x50;
	
	public static bool m_IniMelletiaAdParentGate = false;
}
