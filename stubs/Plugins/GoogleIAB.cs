// Stand-in for the Prime31 Google Play billing plug-in (GoogleIAB): no store connection.
// Billing is supported; queryInventory answers from the product list below (the game's SKUs)
// with no owned purchases; purchaseProduct answers unpaid (purchaseFailedEvent).
// The answers come one frame later through GoogleIABManager's events, as the store answers asynchronously.
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
	// 商品一覧: GooglePlayIAB_v3 の skulist, 価格はショップ画面の既定値
	static GoogleSkuInfo[] s_Products = new GoogleSkuInfo[]{
		new GoogleSkuInfo( "quabevia_shop50",     "コイン 50枚",        "¥100",  "コインを50枚追加します。" ),
		new GoogleSkuInfo( "quabevia_shop350",    "コイン 350枚",       "¥500",  "コインを350枚追加します。" ),
		new GoogleSkuInfo( "quabevia_shop800",    "コイン 800枚",       "¥1000", "コインを800枚追加します。" ),
		new GoogleSkuInfo( "quabevia_shop1800",   "コイン 1800枚",      "¥1800", "コインを1800枚追加します。" ),
		new GoogleSkuInfo( "quabevia_shop4000",   "コイン 4000枚",      "¥4000", "コインを4000枚追加します。" ),
		new GoogleSkuInfo( "powerofcyclone",      "Power of Cyclon",    "¥100",  "30秒間バキュームでコインを吸い寄せます。" ),
		new GoogleSkuInfo( "powerofcoin_get2",    "コインゲットx2",     "¥250",  "獲得するコインが2倍になります。" ),
		new GoogleSkuInfo( "powerofcoin_get3",    "コインゲットx3",     "¥450",  "獲得するコインが3倍になります。" ),
		new GoogleSkuInfo( "pocremove_ads",       "広告削除",           "¥100",  "広告を表示しなくなります。" ),
		new GoogleSkuInfo( "pocprizesethelm",     "カブトセット",       "¥100",  "カブトのプライズ6種がそろいます。" ),
		new GoogleSkuInfo( "pocprizesetbracelet", "ブレスレットセット", "¥100",  "ブレスレットのプライズ6種がそろいます。" ),
		new GoogleSkuInfo( "pocprizesetarmor",    "ヨロイセット",       "¥100",  "ヨロイのプライズ6種がそろいます。" ),
		new GoogleSkuInfo( "pocprizesetshield",   "シールドセット",     "¥100",  "シールドのプライズ6種がそろいます。" ),
		new GoogleSkuInfo( "pocprizesetsword",    "ソードセット",       "¥100",  "ソードのプライズ6種がそろいます。" ),
		new GoogleSkuInfo( "pocprizesethammer",   "ハンマーセット",     "¥100",  "ハンマーのプライズ6種がそろいます。" ),
		new GoogleSkuInfo( "pocprizesetboots",    "ブーツセット",       "¥100",  "ブーツのプライズ6種がそろいます。" ),
	};

	static List<GooglePurchase> s_Owned = new List<GooglePurchase>();	// 所持中(未消費)の購入
	static bool s_NextPaid = false;										// 次の購入を支払い済みにする (テスト用)

	// 接続: 課金は常に利用可能
	public static void init( string publicKey )
	{
		Debug.Log( "GoogleIAB init: billing supported (key " + publicKey + ")" );
		GoogleIABManager.billingSupported();
	}

	// 指定 SKU の商品情報と所持中の購入を返す
	public static void queryInventory( string[] skus )
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach( string sku in skus ) {
			foreach( GoogleSkuInfo info in s_Products ) {
				if( info.productId == sku ) infos.Add( info );
			}
			foreach( GooglePurchase p in s_Owned ) {
				if( p.productId == sku ) purchases.Add( p );
			}
		}
		GoogleIABManager.queryInventorySucceeded( purchases, infos );
	}

	// 購入: 支払いは無い (TestSetPaid の後の一回だけ支払い済み)
	public static void purchaseProduct( string sku )
	{
		if( !s_NextPaid ) {
			GoogleIABManager.purchaseFailed( "purchase of " + sku + " not paid" );
			return;
		}
		s_NextPaid = false;
		GooglePurchase p = new GooglePurchase( sku, GooglePurchase.GooglePurchaseState.Purchased );
		s_Owned.Add( p );
		GoogleIABManager.purchaseSucceeded( p );
	}

	// 消費: 所持中の購入を消す
	public static void consumeProduct( string sku )
	{
		GooglePurchase p = s_Owned.Find( x => x.productId == sku );
		if( p == null ) {
			GoogleIABManager.consumePurchaseFailed( sku + " is not owned" );
			return;
		}
		s_Owned.Remove( p );
		GoogleIABManager.consumePurchaseSucceeded( p );
	}

	// test use only: the next purchaseProduct answers paid
	public static void TestSetPaid()
	{
		s_NextPaid = true;
	}

	// test use only: records an owned purchase of sku, as if bought earlier
	public static void TestAddOwned( string sku )
	{
		s_Owned.Add( new GooglePurchase( sku, GooglePurchase.GooglePurchaseState.Purchased ) );
	}
}
