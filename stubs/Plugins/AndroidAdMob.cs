// Stand-in for the AdMob banner plug-in for Android: no network, so the banner's request
// fails as soon as it is shown and no ad is ever received.
using UnityEngine;

public class AndroidAdMob
{
	// 表示位置 (組み合わせて使う)
	public const int TOP = 1;
	public const int BOTTOM = 2;
	public const int LEFT = 4;
	public const int RIGHT = 8;
	public const int CENTER = 16;

	static bool s_Created = false;
	static bool s_Failed = false;		// 広告リクエスト失敗

	public static void Create( int pos, int size, string publisherId )
	{
		Debug.Log( "AndroidAdMob create: pos " + pos + " size " + size + " id " + publisherId );
		s_Created = true;
	}

	// 表示すると広告をリクエストするが、ネットワークが無いので失敗する
	public static void Visible()
	{
		s_Failed = s_Created;
	}

	// 非表示にするとリクエストも止まる
	public static void InVisible()
	{
		s_Failed = false;
	}

	// 広告を受信したか: ネットワークが無いので一度も受信しない
	public static int Recieve()
	{
		return 0;
	}

	public static int Failed()
	{
		return s_Failed ? 1 : 0;
	}
}
