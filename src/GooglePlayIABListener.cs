/*
 * Static entry points that pass a finished purchase, or a restored sku, on to StoreGet.myObj.
 */
using UnityEngine;

// GooglePlayIAB_v3 からの通知をストアへ渡す
public class GooglePlayIABListener : MonoBehaviour {
	
	// 購入完了
	public static void JSPurchaseCall()
	{
		StoreGet.myObj.PurchaseCallBack();
	}
	
	// リストア
	public static void JSRestorePurchase(string sku)
	{
		StoreGet.myObj.RestorePurchase(sku);
	}
}
