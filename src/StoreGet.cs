/*
 * Runs in-app purchases as a state machine held in static fields: state 0 is idle, 1 waits on a
 * product-data request and 2 waits on a purchase result, with store_ok holding that result. The
 * static Get* and Data* entry points set the product code itemtype and move the state. Update
 * polls the billing class and, on success, grants the item, returns to idle and saves. With
 * inapptest set, Get* skip the store and mark success at once. RestorePurchase grants by store SKU
 * instead of by itemtype.
 */
using UnityEngine;
public class StoreGet : MonoBehaviour {
	
	/// <summary>
	/// 1 makes the Get* methods grant without contacting the store; Start copies it from
	/// ProjManage.purchase_test.
	/// </summary>
	public static int inapptest = 0;
	/// <summary>
	/// Purchase result: -1 while waiting and 0 on success; 1 and 2 end the wait with no grant.
	/// </summary>
	public static int store_ok = 0;
	public static int state = 0;
	/// <summary>
	/// Product code from the last Get* call: 1 to 5 medal packs, 10 VacumBtn, 11 and 12
	/// MedalGetMulti, 13 to 19 prize sets and 20 ad removal; read only when a purchase succeeds.
	/// </summary>
	public static int itemtype;

	public static StoreGet myObj = null;
	
	public virtual void  Start()
	{
		// Keeps the instance for callers that reach it through the static field.
		myObj = (StoreGet)gameObject.GetComponent("StoreGet");
		// Starts idle with no result pending.
		state=0;
		store_ok = -1;
		// On either platform a purchase_test of zero means real store purchases and any other
		// value means test grants.
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			if(ProjManage.purchase_test == 0){
				inapptest = 0;
			}else{
				inapptest = 1;
			}
		}else{
			if(ProjManage.purchase_test == 0){
				inapptest = 0;
			}else{
				inapptest = 1;
			}
		}
	}
	
	public virtual void  Update()
	{
		// Advances the purchase state machine once per frame.
		switch(state){
		case 1:
			{
			
				// While product data is pending, result 2 shows a connection error in the device
				// language and moves on to state 2, where that same result returns to idle.
				if(store_ok == 2){
					SetMessage("エラー発生", "ネットに接続されているか\nご確認ください。", "ERROR", "Cannot connect to internet");
					state = 2;
				}
			}
			break;
		case 2:
			{
				if(store_ok == -1){
					// Keeps polling the billing class until it reports something other than -1.
					store_ok = GooglePlayIAB_v3.GetPurchaseResult();
				}
				else if(store_ok == 1){
					state++;
					state = 0;
				}
				else if(store_ok == 0){
					// On success the waiting message closes and the item for itemtype is granted,
					// using the same table as PurchaseCallBack.
					iOSMesWindow.EndWaitMessage();
					switch(itemtype){
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
						GetCoinTypeSelect();
						MedalSound.Register();
						break;
					case 10:
						if(VacumBtn.CheckHide() != 0){
							// Converts 30 seconds into physics steps; with a fixed step of 0.02 s
							// that is 1500. Granted only when VacumBtn.CheckHide is nonzero.
							VacumBtn.On((int)(30.0f/Time.fixedDeltaTime));
							MedalSound.Register();
						}
						break;
						
					case 11:
						MedalGetMulti.SetCoinGet(2);
						MedalSound.Register();
						break;
					case 12:
						MedalGetMulti.SetCoinGet(3);
						MedalSound.Register();
						break;
						
					case 13:
					case 14:
					case 15:
					case 16:
					case 17:
					case 18:
					case 19:
						GetCoinTypeSelect();
						MedalSound.Register();
						break;
					case 20:
						ProjManage.removeAds = 1;
						QuabeviaAdManage.RemoveAd();
						QuabeviaAdManage.AllAdHide();
						MedalSound.Register();
						break;
					default:
						break;
					}
					// Returning to idle lets EndPurchase report completion; the game is then saved
					// with the grant applied.
					state = 0;
					StateSystem.GameSave();
				}
				else if(store_ok == 2){
					state++;
					state = 0;
				}
			}
			break;
		case 3:
			{
				state = 0;
			}
			break;
		default:
			{
			}
			break;
		}
	}
	
	public static void  GetCoin()
	{
		// Does nothing unless DeviceInfo.iPhoneApp is nonzero, and refuses while any request is in
		// progress.
		if(DeviceInfo.iPhoneApp == 0){return;}
		
		if(state >= 1){return;}
		// In test mode the result is preset to success, so the next Update grants pack 1 at once;
		// otherwise the request is sent and Update polls for its result.
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 1;
		}else{
			if(PurchaseProduct("PowerofCoin_shopx50", "quabevia_shop50", 1)){
				state = 2;
				itemtype = 1;
			}
		}
	}
	
	
	/// <summary>
	/// Outside test mode, each Data* method calls RequestProductData and waits in state 1 with the
	/// result pending; in test mode it does nothing.
	/// </summary>
	public static void  DataCoinType1(){
		if(inapptest == 0){
			RequestProductData("PowerofCoin_shopx50");
			store_ok = -1;
			state = 1;
		}
	}

	public static void  GetCoinType1()
	{
		Debug.Log("GetCoin");
		// Refuses only while a purchase is pending in state 2, so it can start during a
		// product-data wait.
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 1;
			Debug.Log("test");
		}else{
			if(PurchaseProduct("PowerofCoin_shopx50", "quabevia_shop50", 1)){
				state = 2;
				itemtype = 1;
			}
		}
	}
	
	public static void  DataCoinType2()
	{
		if(inapptest == 0){
			RequestProductData("PowerofCoin_shopx350");
			store_ok = -1;
			state = 1;
		}
	}

	/// <summary>
	/// Same flow as GetCoinType1 with itemtype 2, which GetCoinTypeSelect turns into 350 bought
	/// medals.
	/// </summary>
	public static void  GetCoinType2()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 2;
		}else{
			if(PurchaseProduct("PowerofCoin_shopx350", "quabevia_shop350", 1)){
				state = 2;
				itemtype = 2;
			}
		}
	}
	
	public static void  DataCoinType3()
	{
		if(inapptest == 0){
			RequestProductData("PowerofCoin_shopx800");
			store_ok = -1;
			state = 1;
		}
	}
	
	/// <summary>
	/// Same flow with itemtype 3, worth 800 bought medals.
	/// </summary>
	public static void  GetCoinType3()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 3;
		}else{
			if(PurchaseProduct("PowerofCoin_shopx800", "quabevia_shop800", 1)){
				state = 2;
				itemtype = 3;
			}
		}
	}
	
	public static void  DataCoinType4()
	{
		if(inapptest == 0){
			RequestProductData("PowerofCoin_shopx1800");
			store_ok = -1;
			state = 1;
		}
	}

	public static void  GetCoinType4()
	{
		// Unlike the other pack methods, refuses while any request is in progress, including a
		// product-data wait; itemtype 4 is worth 1800 medals.
		if(state >= 1){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 4;
		}else{
			if(PurchaseProduct("PowerofCoin_shopx1800", "quabevia_shop1800", 1)){
				state = 2;
				itemtype = 4;
			}
		}
	}
	
	public static void  DataCoinType5()
	{
		if(inapptest == 0){
			RequestProductData("PowerofCoin_shopx4000");
			store_ok = -1;
			state = 1;
		}
	}

	/// <summary>
	/// Same flow with itemtype 5, worth 4000 bought medals.
	/// </summary>
	public static void  GetCoinType5()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 5;
		}else{
			if(PurchaseProduct("PowerofCoin_shopx4000", "quabevia_shop4000", 1)){
				state = 2;
				itemtype = 5;
			}
		}
	}
	
	public static void  DataVacuum()
	{
		if(inapptest == 0){
			RequestProductData("PowerofCyclon");
			store_ok = -1;
			state = 1;
		}
	}

	/// <summary>
	/// Same flow with itemtype 10; on success Update turns VacumBtn on for 30 seconds of physics
	/// steps if it is hidden.
	/// </summary>
	public static void  GetVacuum()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 10;
		}else{
			if(PurchaseProduct("PowerofCyclon", "powerofcyclone", 1)){
				state = 2;
				itemtype = 10;
			}
		}
	}
	
	public static void  DataCoinGet2()
	{
		if(inapptest == 0){
			RequestProductData("PowerofCoin_getx2");
			store_ok = -1;
			state = 1;
		}
	}

	/// <summary>
	/// Same flow with itemtype 11, which sets MedalGetMulti to 2.
	/// </summary>
	public static void  GetCoinGet2()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 11;
		}else{
			if(PurchaseProduct("PowerofCoin_getx2", "powerofcoin_get2", 1)){
				state = 2;
				itemtype = 11;
			}
		}
	}
	
	public static void  DataCoinGet3()
	{
		if(inapptest == 0){
			RequestProductData("PowerofCoin_getx3");
			store_ok = -1;
			state = 1;
		}
	}

	/// <summary>
	/// Same flow with itemtype 12, which sets MedalGetMulti to 3.
	/// </summary>
	public static void  GetCoinGet3()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 12;
		}else{
			if(PurchaseProduct("PowerofCoin_getx3", "powerofcoin_get3", 1)){
				state = 2;
				itemtype = 12;
			}
		}
	}
	
	public static void DataRemoveAds()
	{
		if(inapptest == 0){
			RequestProductData("QuabeviaRemoveADS");
			store_ok = -1;
			state = 1;
		}
	}
	
	/// <summary>
	/// Sends PurchaseRequest instead of ConsumeRequest; itemtype 20 sets ProjManage.removeAds and
	/// hides all ads.
	/// </summary>
	public static void GetCRemoveAds()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 20;
		}else{
			if(PurchaseProductNoComsume("QuabeviaRemoveADS", "pocremove_ads", 1)){
				state = 2;
				itemtype = 20;
			}
		}
	}
	
	public static void DataHelm()
	{
		if(inapptest == 0){
			RequestProductData("QuabeviaPrizesetHelm");
			store_ok = -1;
			state = 1;
		}
	}
	
	/// <summary>
	/// Same flow with itemtype 13, the Helmet prize set.
	/// </summary>
	public static void GetHelm()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 13;
		}else{
			if(PurchaseProduct("QuabeviaPrizesetHelm", "pocprizesethelm", 1)){
				state = 2;
				itemtype = 13;
			}
		}
	}
	public static void DataBrecelet()
	{
		if(inapptest == 0){
			RequestProductData("QuabeviaPrizesetBracelet");
			store_ok = -1;
			state = 1;
		}
	}
	
	/// <summary>
	/// Same flow with itemtype 14, the Bracelet prize set.
	/// </summary>
	public static void GetBrecelet()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 14;
		}else{
			if(PurchaseProduct("QuabeviaPrizesetBracelet", "pocprizesetbracelet", 1)){
				state = 2;
				itemtype = 14;
			}
		}
	}
	public static void DataArmor()
	{
		if(inapptest == 0){
			RequestProductData("QuabeviaPrizesetArmor");
			store_ok = -1;
			state = 1;
		}
	}
	
	/// <summary>
	/// Same flow with itemtype 15, the Armor prize set.
	/// </summary>
	public static void GetArmor()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 15;
		}else{
			if(PurchaseProduct("QuabeviaPrizesetArmor", "pocprizesetarmor", 1)){
				state = 2;
				itemtype = 15;
			}
		}
	}
	
	public static void DataShield()
	{
		if(inapptest == 0){
			RequestProductData("QuabeviaPrizesetShield");
			store_ok = -1;
			state = 1;
		}
	}
	
	/// <summary>
	/// Same flow with itemtype 16, the Shield prize set.
	/// </summary>
	public static void GetShield()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 16;
		}else{
			if(PurchaseProduct("QuabeviaPrizesetShield", "pocprizesetshield", 1)){
				state = 2;
				itemtype = 16;
			}
		}
	}
	
	public static void DataSword()
	{
		if(inapptest == 0){
			RequestProductData("QuabeviaPrizesetSword");
			store_ok = -1;
			state = 1;
		}
	}
	
	/// <summary>
	/// Same flow with itemtype 17, the Sword prize set.
	/// </summary>
	public static void GetSword()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 17;
		}else{
			if(PurchaseProduct("QuabeviaPrizesetSword", "pocprizesetsword", 1)){
				state = 2;
				itemtype = 17;
			}
		}
	}
	
	public static void DataHammer()
	{
		if(inapptest == 0){
			RequestProductData("QuabeviaPrizesetHammer");
			store_ok = -1;
			state = 1;
		}
	}
	
	/// <summary>
	/// Same flow with itemtype 18, the Hammer prize set.
	/// </summary>
	public static void GetHammer()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 18;
		}else{
			if(PurchaseProduct("QuabeviaPrizesetHammer", "pocprizesethammer", 1)){
				state = 2;
				itemtype = 18;
			}
		}
	}
	
	public static void DataBoots()
	{
		if(inapptest == 0){
			RequestProductData("QuabeviaPrizesetBoots");
			store_ok = -1;
			state = 1;
		}
	}
	
	/// <summary>
	/// Same flow with itemtype 19, the Boots prize set.
	/// </summary>
	public static void GetBoots()
	{
		if(state >= 2){return;}
		store_ok = -1;
		if(inapptest == 1){
			store_ok = 0;
			state = 2;
			itemtype = 19;
		}else{
			if(PurchaseProduct("QuabeviaPrizesetBoots", "pocprizesetboots", 1)){
				state = 2;
				itemtype = 19;
			}
		}
	}
	
	/// <summary>
	/// Returns 1 when idle and 0 while a request is in progress, so callers can poll for the end of
	/// a purchase.
	/// </summary>
	public static int  EndPurchase()
	{
		if(state == 0){
			return 1;
		}else{
			return 0;
		}
	}
	
	/// <summary>
	/// Grants the item for itemtype, returns to idle and saves, doing the same steps as the success
	/// branch in Update.
	/// </summary>
	public virtual void  PurchaseCallBack()
	{
		switch(itemtype){
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			GetCoinTypeSelect();
			MedalSound.Register();
			break;
		case 10:
			if(VacumBtn.CheckHide() != 0){
				VacumBtn.On((int)(30.0f/Time.fixedDeltaTime));
				MedalSound.Register();
			}
			break;
		case 11:
			MedalGetMulti.SetCoinGet(2);
			MedalSound.Register();
			break;
		case 12:
			MedalGetMulti.SetCoinGet(3);
			MedalSound.Register();
			break;
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
			GetCoinTypeSelect();
			MedalSound.Register();
			break;
		case 20:
			ProjManage.removeAds = 1;
			QuabeviaAdManage.RemoveAd();
			QuabeviaAdManage.AllAdHide();
			MedalSound.Register();
			break;
		default:
			break;
		}
		state = 0;
		StateSystem.GameSave();
	}
	
	/// <summary>
	/// Packs 1 to 5 add their medal count to Score.score_buy. Codes 13 to 19 call AddPrizeOnly for
	/// that prize with 0 through 5 and then apply its effect.
	/// </summary>
	public virtual void GetCoinTypeSelect()
	{
		switch (itemtype) {
		case 1:
			Score.score_buy += 50;
			break;
		case 2:
			Score.score_buy += 350;
			break;
		case 3:
			Score.score_buy += 800;
			break;
		case 4:
			Score.score_buy += 1800;
			break;
		case 5:
			Score.score_buy += 4000;
			break;
		case 13://Helmet
			//一度Helmet放り込んでからでないとダメ
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,5);
			// The effect is applied only after all six AddPrizeOnly calls.
			PrizeManage.SetPrizeEffect_Helmet();
			break;
		case 14://Bracelet
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,5);
			PrizeManage.SetPrizeEffect_Bracelet();
			break;
		case 15://Armor
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,5);
			PrizeManage.SetPrizeEffect_Armor();
			break;
		case 16://Shield
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,5);
			PrizeManage.SetPrizeEffect_Shield();
			break;
		case 17://Sword
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,5);
			PrizeManage.SetPrizeEffect_Sword();
			break;
		case 18://Hammer
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,5);
			PrizeManage.SetPrizeEffect_Hammer();
			break;
		case 19://Boots
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,5);
			PrizeManage.SetPrizeEffect_Boots();
			break;					
		// Other codes, including 10 to 12 and 20, add nothing here; their grants happen in the
		// callers.
		default :
			break;
		}
	}
	
	
	//リストアの時はこちらから
	public virtual void RestorePurchase(string sku)
	{
		// Matches the store SKU rather than itemtype and plays no sound. Unlike the purchase path,
		// VacumBtn is turned on without the CheckHide test. An unknown SKU grants nothing, but the
		// game is still saved.
		if(sku == "quabevia_shop50"){
			Score.score_buy += 50;
		}
		if(sku == "quabevia_shop350"){
			Score.score_buy += 350;
		}
		if(sku == "quabevia_shop800"){
			Score.score_buy += 800;
		}
		if(sku == "quabevia_shop1800"){
			Score.score_buy += 1800;
		}
		if(sku == "quabevia_shop4000"){
			Score.score_buy += 4000;
		}
		if(sku == "powerofcyclone"){
			VacumBtn.On((int)(30.0f/Time.fixedDeltaTime));
		}
		if(sku == "powerofcoin_get2"){
			MedalGetMulti.SetCoinGet(2);
		}
		if(sku == "powerofcoin_get3"){
			MedalGetMulti.SetCoinGet(3);
		}
		if(sku == "pocprizesethelm"){
			
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Helmet,5);
			PrizeManage.SetPrizeEffect_Helmet();
		}
		
		if(sku == "pocprizesetbracelet"){
			
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Bracelet,5);
			PrizeManage.SetPrizeEffect_Bracelet();
		}
		
		if(sku == "pocprizesetarmor"){
			
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Armor,5);
			PrizeManage.SetPrizeEffect_Armor();
		}
		if(sku == "pocprizesetshield"){
			
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Shield,5);
			PrizeManage.SetPrizeEffect_Shield();
		}
		if(sku == "pocprizesetsword"){
			
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Sword,5);
			PrizeManage.SetPrizeEffect_Sword();
		}
		if(sku == "pocprizesethammer"){
			
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Hammer,5);
			PrizeManage.SetPrizeEffect_Hammer();
		}
		if(sku == "pocprizesetboots"){
			
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,0);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,1);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,2);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,3);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,4);
			PrizeManage.AddPrizeOnly((int)ePrize.Boots,5);
			PrizeManage.SetPrizeEffect_Boots();
		}
		if(sku == "pocremove_ads"){
			ProjManage.removeAds = 1;
			QuabeviaAdManage.RemoveAd();
			QuabeviaAdManage.AllAdHide();
		}
	
		// Saves after whichever grant was restored.
		StateSystem.GameSave();
	}
	
	//Android使用
	private void SetMessage(string title, string mes, string title_en, string mes_en)
	{
		// Language 0 shows title and mes; any other value shows title_en and mes_en.
		if(DeviceInfo.Language() == 0){
			AndroidMesWindow.SetMessage(title, mes);
		}else{
			AndroidMesWindow.SetMessage(title_en, mes_en);
		}
	}
	
	private static bool PurchaseProduct(string str_ios, string str_android, int quantity)
	{
		// Sends a consume request for the Android SKU and returns true at once, so callers enter
		// state 2 and Update polls GetPurchaseResult.
		GooglePlayIAB_v3.ConsumeRequest(str_android);
		
		
		return true;
	}
	
	private static bool PurchaseProductNoComsume(string str_ios, string str_android, int quantity)
	{
		// Same as PurchaseProduct but sends PurchaseRequest; only ad removal uses it.
		GooglePlayIAB_v3.PurchaseRequest(str_android);
		
		return true;
	}
	
	//Android使用
	private static void RequestProductData(string str)
	{
	}
}
