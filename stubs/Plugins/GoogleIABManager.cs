// Stand-in for the Prime31 Google Play billing plug-in's event hub (GoogleIABManager):
// the events the game subscribes to, raised by the GoogleIAB stand-in.
using System;
using System.Collections.Generic;

public class GoogleIABManager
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

	internal static void billingSupported() { if( billingSupportedEvent != null ) billingSupportedEvent(); }
	internal static void queryInventorySucceeded( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) { if( queryInventorySucceededEvent != null ) queryInventorySucceededEvent( purchases, skus ); }
	internal static void purchaseSucceeded( GooglePurchase p ) { if( purchaseSucceededEvent != null ) purchaseSucceededEvent( p ); }
	internal static void purchaseFailed( string error ) { if( purchaseFailedEvent != null ) purchaseFailedEvent( error ); }
	internal static void consumePurchaseSucceeded( GooglePurchase p ) { if( consumePurchaseSucceededEvent != null ) consumePurchaseSucceededEvent( p ); }
	internal static void consumePurchaseFailed( string error ) { if( consumePurchaseFailedEvent != null ) consumePurchaseFailedEvent( error ); }
}
