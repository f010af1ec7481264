// Stand-in for the Prime31 Google Play billing plug-in's event hub (GoogleIABManager):
// the events the game subscribes to, raised by the GoogleIAB stand-in. As the native side
// answers through UnitySendMessage, each answer arrives one frame after the call, delivered
// by a hidden object kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
#pragma warning disable 67	// never raised: billing is always supported here
	public static event Action<string> billingNotSupportedEvent;
#pragma warning restore 67
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	static GoogleIABManager s_Pump = null;		// 応答を返す隠しオブジェクト
	static List<KeyValuePair<int, Action>> s_Sent = new List<KeyValuePair<int, Action>>();	// 送られたフレームと応答

	internal static void billingSupported() { Send( delegate { if( billingSupportedEvent != null ) billingSupportedEvent(); } ); }
	internal static void queryInventorySucceeded( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) { Send( delegate { if( queryInventorySucceededEvent != null ) queryInventorySucceededEvent( purchases, skus ); } ); }
	internal static void purchaseSucceeded( GooglePurchase p ) { Send( delegate { if( purchaseSucceededEvent != null ) purchaseSucceededEvent( p ); } ); }
	internal static void purchaseFailed( string error ) { Send( delegate { if( purchaseFailedEvent != null ) purchaseFailedEvent( error ); } ); }
	internal static void consumePurchaseSucceeded( GooglePurchase p ) { Send( delegate { if( consumePurchaseSucceededEvent != null ) consumePurchaseSucceededEvent( p ); } ); }
	internal static void consumePurchaseFailed( string error ) { Send( delegate { if( consumePurchaseFailedEvent != null ) consumePurchaseFailedEvent( error ); } ); }

	static void Send( Action answer )
	{
		if( s_Pump == null ) {
			GameObject go = new GameObject( "GoogleIABManager" );
			DontDestroyOnLoad( go );
			s_Pump = go.AddComponent<GoogleIABManager>();
		}
		s_Sent.Add( new KeyValuePair<int, Action>( Time.frameCount, answer ) );
	}

	// 前のフレームまでに送られた応答を届ける (このフレームの分は次のフレームで)
	void Update()
	{
		while( s_Sent.Count > 0 && s_Sent[0].Key != Time.frameCount ) {
			Action answer = s_Sent[0].Value;
			s_Sent.RemoveAt( 0 );
			answer();
		}
	}
}
