#define USE_GOOGLEPLAY_IAB_V3
using UnityEngine;
#if USE_GOOGLEPLAY_IAB_V3
using System;
#endif
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class GooglePlayIAB_v3 : MonoBehaviour {
	// 購入処理状態
	public const int PURCHASE_WAIT = -1;			//	購入手続き待ち
	public const int PURCHASE_SUCCESS = 0;		//	購入成功
	public const int PURCHASE_CANCEL = 1;			//	購入キャンセル
	public const int PURChASE_ERROR = 2;			//	購入エラー
	
	#if USE_GOOGLEPLAY_IAB_V3
	static GameObject instance = null;
	static AndroidJavaClass iab;
	
	static bool					isInit = false;							// GPUIAB初期化完了フラグ
	static bool 			  pluginInit = false;					// プラグイン初期化フラグ
	static int				  puarchaseResult = PURCHASE_WAIT;	// 購入状態
	static bool						isIabSetup = false;							// Iabセットアップ完了フラグ
	static bool							 isRestore = false;
			
	// 実際に登録する課金アイテムを行で区切りこちらに指定してください
	static string[] skulist = new string[]{
					"quabevia_shop50",
					"quabevia_shop350",
					"quabevia_shop800",
					"quabevia_shop1800",
					"quabevia_shop4000",
					"powerofcyclone",
					"powerofcoin_get2",
					"powerofcoin_get3",
					"pocremove_ads",
					"pocprizesethelm",
					"pocprizesetbracelet",
					"pocprizesetarmor",
					"pocprizesetshield",
					"pocprizesetsword",
					"pocprizesethammer",
					"pocprizesetboots"
	};

	
	// Awake
	// In : none
	// Out : none
	void	Awake () 
	{
		if ( instance == null ) {
			instance = this.gameObject;
			DontDestroyOnLoad( this.gameObject );
		}
		else {
			Destroy( this.gameObject );
		}
	}
	
	// Start
	// In : none
	// Out : none
	void	Start () 
	{
		m_ConsumeState = 0;
		// 購買シーケンスを制御する為の公開鍵の指定を行います。
		Create ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
	}

	// 各イベントに処理を追加
	private void OnEnable()
	{
		
		// billing supported / not supported
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		
		// query inventory
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;

		// purchase and consume
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	// 関連付けを解除
	private void OnDisable()
	{
		// billing supported / not supported
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		
		// query inventory
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		
		// purchase and consume
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	#region Updateフレーム
	static bool m_ConsumeFlg = false;
	static int	m_ConsumeState = 0;
	static string m_consumesku = null;
	static List<GooglePurchase> m_RestoreList = null;
	static List<GoogleSkuInfo> m_SkuList = null;
	
	static bool m_RestoreFlg = false;						// 制御フラグ
	static int	m_RestoreCount = 0;
	static int	m_ResotreState = 0;							// ステート
	
	// Update
	// In : none
	// Out : none
	void	Update () 
	{
		RestoreExe ();
	}
	#endregion
	
	#region リストア処理
	// RestoreExe
	// In  : none
	// Out : none
	// Desc: リストア処理
	void RestoreExe()
	{
		if (!m_RestoreFlg) return;
		GooglePurchase rest = m_RestoreList[m_RestoreCount];
	
		switch (m_ResotreState) {
		case 0:
			if (rest.productId.CompareTo("pocremove_ads") == 0) {
				GooglePlayIABListener.JSRestorePurchase(rest.productId);
				
				m_ResotreState = 10;
			}
			else {
				Debug.Log(rest.productId + " : consume purchase");
				if (rest.purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
					GoogleIAB.consumeProduct(rest.productId);
					m_ResotreState++;
				}
				else {
					m_ResotreState = 10;
				}
			}
			break;
		case 1:
			if (puarchaseResult == PURCHASE_SUCCESS) {
				GooglePlayIABListener.JSRestorePurchase (rest.productId);
				Debug.Log ("consume success");
				
				m_ResotreState++;
			}
			else if (puarchaseResult == PURCHASE_CANCEL) {
				m_ResotreState = 10;
			}
			break;
		case 2:
			GoogleSkuInfo item = GetSkuInfo(rest.productId);
			if (item != null) {
				AndroidMesWindow.SetMessage (item.title, "アイテムを復元しました。");
				
			}
			else {
				AndroidMesWindow.SetMessage ("購入未完", "アイテムを復元しました。");
			}
			m_ResotreState = 10;
			break;
		case 10:
			m_RestoreCount++;
			if (m_RestoreCount >= m_RestoreList.Count) {
				m_RestoreFlg = false;
			}
			m_ResotreState = 0;
			break;
		}
	}
	#endregion

	#region プラグイン用メソッド
	
	// Restore
	// In : none
	// Out : none
	// Desc: 復元時の処理
	public static void Restore()
	{
		RegistSKU (skulist);
	}
	
	// Create
	// In  : public_key: String 
	// Out : none
	// Desc: プラグインオブジェクトの作成
	public static void Create (string public_key) 
	{
		if (isInit) 
			return;
		GoogleIAB.init(public_key);
		isInit = true;
	}
	
	// Finish
	// In  : none
	// Out : none
	// Desc: プラグインの終了処理
	public static void Finish () 
	{
	}
	
	// IsSetupOK
	// In  : none
	// Out : none
	// Desc: GPIABの接続が完了しているかをチェック
	public static bool IsSetupOK() 
	{
		return isIabSetup;
	}

	// PurchaseRequest
	// In  : sku: String
	// Out : none
	// Desc: 購入申請
	public static void PurchaseRequest(string sku) 
	{
		puarchaseResult = PURCHASE_WAIT;
		m_ConsumeFlg = false;
		GoogleIAB.purchaseProduct(sku);
	}

	// ConsumeRequest
	// In  : sku: String
	// Out : none
	// Desc: 消化申請
	public static void ConsumeRequest (string sku) 
	{
		puarchaseResult = PURCHASE_WAIT;
		m_ConsumeState = 1;						// 消費処理以降型
		m_consumesku = sku;
		m_ConsumeFlg = true;
		GoogleIAB.purchaseProduct(sku);
	}
	
	// GetPurchaseResult
	// In  : none
	// Out : 購入ステータス
	// Desc: 購入ステータスを返します
	public static int GetPurchaseResult() 
	{
		if (m_ConsumeState == 0) {
			return puarchaseResult;
		}
		else {
			return PURCHASE_WAIT;
		}
	}	
	
	// RegistSKU
	// In  : sku_list: String[]
	// Out : none
	// Desc: SKUの情報を登録します
	public static void RegistSKU(String[] sku_list)
	{
		m_ResotreState = 0;
		GoogleIAB.queryInventory (sku_list);
	}
	
	// BeginRestore
	// In  : none
	// Out : none
	// Desc: リストア要求処理を行います
	public static void BeginRestore() 
	{
		string[] restskulist = new string[]{"pocremove_ads"};
		RegistSKU(restskulist);
	}
	
	// CheckRestoreOK
	// In  : none
	// Out : none
	// Desc: リストア可能かチェックします
	public static bool CheckRestoreOK() 
	{
		return isRestore;
	}
	
	// SetSkuList
	// In  : skulist: List<GoogleSkuInfo>
	// Out : none
	// Desc: GooglePlay内に登録されているSKU情報
	public static void SetSkuList(List<GoogleSkuInfo> skulist)
	{
		m_SkuList = skulist;
	}
	
	// PurchaseRestore
	// In  : purchase: List<GooglePurchase>
	// Out : none
	// Desc: リストアを行います
	public static void PurchaseRestore(List<GooglePurchase> purchase)
	{
		m_RestoreList = purchase;
		m_RestoreFlg = true;
		m_ResotreState = 0;
		m_RestoreCount = 0;
	}
	// GetSkuInfo
	// In  : productid: string
	// Out : GoogleSkuInfo *info or null
	// Desc: 指定idから GoogleSkuInfoを探し返します。
	public static GoogleSkuInfo GetSkuInfo (string productid)
	{
		GoogleSkuInfo ret = null;
		
		foreach (GoogleSkuInfo info in m_SkuList) {
			if (info.productId.CompareTo (productid) == 0) {
				ret = info;
				break;
			}
		}
		return ret;
	}
	// GetPrice
	// In  : id:  productId 
	//     : err: エラー時の返し値
	// Out : String
	// Desc: 指定した id をもつアイテムの価格を返します
	public static string GetPrice (string id, string err) 
	{
		string price = err;
		GoogleSkuInfo info = GetSkuInfo (id);
		if (info != null) {
			price = info.price;
		}
		return price;
	}
	#endregion	

	#region 非同期時に呼び出されるメソッド
	// 通信が開始できた時点で呼びだされます
	void billingSupportedEvent() {
		// 復元処理
		Restore();
		isIabSetup = true;
	}
	// 通信が開始できなかった時点で呼ばれます
	void billingNotSupportedEvent( string error ) {
		isIabSetup = false;		//ライブラリ接続に失敗
	}

	// リストアの通知を行います
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		isRestore = true;
		// 課金情報リストを設定
		SetSkuList (skus);
		
		// 復元アイテムが見つかった場合は復元処理
		if (purchases.Count >=1) {
			PurchaseRestore (purchases);
		}
	}
	
	//	通常購入時の通知
	void purchaseSucceededEvent( GooglePurchase purchase ) {
		if (m_ConsumeFlg) {
			//	消化購入の場合はこのまま処理
			GoogleIAB.consumeProduct(m_consumesku);
		}
		else {
			GooglePlayIABListener.JSPurchaseCall();		//購入
		}
		
		puarchaseResult =  PURCHASE_SUCCESS;
	}
	// 通常購入時の購入失敗
	void purchaseFailedEvent(string error) {
		puarchaseResult = PURCHASE_CANCEL; //失敗（ユーザーキャンセル含）

		if (m_ConsumeFlg) {		//	消化購入の場合は初期化してストア画面を表示
			m_ConsumeState = 0;
		}
		Debug.Log ("purchaseFailedEvent: " + error);

	}
	// 消化購入時の購入成功
	void consumePurchaseSucceededEvent(GooglePurchase purchase) {
		if (m_ConsumeFlg) {
			GooglePlayIABListener.JSPurchaseCall ();
			m_ConsumeFlg = false;
			m_ConsumeState = 0;
		}
		puarchaseResult = PURCHASE_SUCCESS;
	}
	// 消化購入時の購入失敗
	void consumePurchaseFailedEvent(string error) {
		puarchaseResult = PURCHASE_CANCEL;

		if (m_ConsumeFlg) {
			m_ConsumeState = 0;
		}

	}
	#endregion
	#endif
}
