// Stand-in for the Tapjoy offer-wall plug-in: no network. A points balance that starts at 0;
// GetTapPoints, SpendTapPoints and ShowOffers answer through the events one frame later, as the
// SDK calls back asynchronously; the offer wall closes at once and earns nothing.
// A hidden object (kept across scene loads) delivers the answers from its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TapjoyPlugin : MonoBehaviour
{
	public static event Action<int> getTapPointsSucceeded;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;
	public static event Action awardTapPointsSucceeded;
	public static event Action<TapjoyViewType> viewClosed;

	static int s_Points = 0;							// ポイント残高
	static TapjoyPlugin s_Pump = null;					// 応答を返す隠しオブジェクト
	static List<KeyValuePair<int, Action>> s_Asked = new List<KeyValuePair<int, Action>>();	// 受けたフレームと応答

	public static void RequestTapjoyConnect( string appId, string secretKey )
	{
		Debug.Log( "Tapjoy connect: " + appId + " (no network, balance " + s_Points + ")" );
		Pump();
	}

	// 残高を返す
	public static void GetTapPoints()
	{
		Answer( delegate { if( getTapPointsSucceeded != null ) getTapPointsSucceeded( s_Points ); } );
	}

	// 残高から引く; 足りなければ失敗
	public static void SpendTapPoints( int points )
	{
		Answer( delegate {
			if( points > s_Points ) {
				if( spendTapPointsFailed != null ) spendTapPointsFailed();
				return;
			}
			s_Points -= points;
			if( spendTapPointsSucceeded != null ) spendTapPointsSucceeded( s_Points );
		} );
	}

	// オファーウォール: すぐ閉じて何も得ない
	public static void ShowOffers()
	{
		Answer( delegate { if( viewClosed != null ) viewClosed( TapjoyViewType.OFFERWALL ); } );
	}

	// test use only: awards points, answered by awardTapPointsSucceeded one frame later
	public static void TestAwardPoints( int points )
	{
		s_Points += points;
		Answer( delegate { if( awardTapPointsSucceeded != null ) awardTapPointsSucceeded(); } );
	}

	static void Answer( Action answer )
	{
		Pump();
		s_Asked.Add( new KeyValuePair<int, Action>( Time.frameCount, answer ) );
	}

	static void Pump()
	{
		if( s_Pump != null ) return;
		GameObject go = new GameObject( "TapjoyPlugin" );
		DontDestroyOnLoad( go );
		s_Pump = go.AddComponent<TapjoyPlugin>();
	}

	// 前のフレームまでに受けた要求に応える (このフレームの要求は次のフレームで)
	void Update()
	{
		while( s_Asked.Count > 0 && s_Asked[0].Key != Time.frameCount ) {
			Action answer = s_Asked[0].Value;
			s_Asked.RemoveAt( 0 );
			answer();
		}
	}
}
