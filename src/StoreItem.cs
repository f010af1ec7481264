/*
 * Shows one row of an in-app shop and runs that row's purchase flow. SetType places the row on
 * screen by its index. OnGUI paints the bar, an icon chosen by item_type, the name and price text,
 * and a grey overlay when the item can't be bought. Update runs a small state machine: state 0
 * waits for a tap on the price area, 1 to 4 prepare, confirm, grant and close a purchase, 5 shows
 * a refusal message, 6 destroys the object, and 10 to 12 show the free-coin offer view.
 * Purchase_flg stays 1 from the tap until that flow returns to state 0.
 */
using UnityEngine;

[System.Serializable]
public class StoreItem : MonoBehaviour
{
	/// <summary>
	/// Shop texture, material and text style, fetched in Start and used by every OnGUI draw.
	/// </summary>
	protected Texture shoptex;
	protected Material shopmat;
	protected GUIStyle itemStyle;
	public int item_type;
	public int index;
	public int state;
	/// <summary>
	/// 1 from a tap on the price area until the flow resets it; CheckPurchase returns it.
	/// </summary>
	public int purchase_flg;
	/// <summary>
	/// Nonzero greys the row in OnGUI and makes PushBtn ignore taps.
	/// </summary>
	protected int none_purchase;
	/// <summary>
	/// 0 makes Update return at once, freezing the state machine; OnGUI still draws.
	/// </summary>
	protected int enable = 1;
	
	/// <summary>
	/// Design-space defaults; SetType replaces base_pos, none_pos and icon_pos with screen-scaled
	/// rects.
	/// </summary>
	protected Rect base_pos = new Rect( 20, 60, 256, 32 );
	protected Rect base_uv = new Rect( 0.0f, 0.75f, 1.0f, 0.25f );
	protected Rect prize_base_pos = new Rect( 25, 65, 64, 40 );
	protected Rect none_pos = new Rect(0, 6, 255, 31 );

	protected Rect icon_pos = new Rect( 60, 80, 64, 64 );
	/// <summary>
	/// UV rects on the shop texture, which is treated as an 8 by 8 grid of cells, so x/8.0f selects
	/// a column.
	/// </summary>
	protected Rect icon_coin_uv = new Rect( 0/8.0f, 5/8.0f, 1/8.0f, 1/8.0f );
	protected Rect icon_vacum_uv = new Rect( 1/8.0f, 5/8.0f, 1/8.0f, 1/8.0f );
	protected Rect icon_helm_uv = new Rect( 4/8.0f, 3.75f/8.0f, 2/8.0f, 1.25f/8.0f );
	protected Rect icon_bracelet_uv = new Rect( 4/8.0f, 2.5f/8.0f, 2/8.0f, 1.25f/8.0f );
	protected Rect icon_armor_uv = new Rect( 6/8.0f, 3.75f/8.0f, 2/8.0f, 1.25f/8.0f );
	protected Rect icon_shield_uv = new Rect( 6/8.0f, 2.5f/8.0f, 2/8.0f, 1.25f/8.0f );
	protected Rect icon_sword_uv = new Rect( 0/8.0f, 2.5f/8.0f, 2/8.0f, 1.25f/8.0f );
	protected Rect icon_hammer_uv = new Rect( 2/8.0f, 3.75f/8.0f, 2/8.0f, 1.25f/8.0f );
	protected Rect icon_boots_uv = new Rect( 2/8.0f, 2.5f/8.0f, 2/8.0f, 1.25f/8.0f );
	protected Rect coin50_uv = new Rect( 0/8.0f, 2/8.0f, 1/8.0f, 0.5f/8.0f );
	protected Rect coin350_uv = new Rect( 1/8.0f, 2/8.0f, 1.5f/8.0f, 0.5f/8.0f );
	protected Rect coin800_uv = new Rect( 2.5f/8.0f, 2/8.0f, 1.5f/8.0f, 0.5f/8.0f );
	protected Rect coin1800_uv = new Rect( 4/8.0f, 2/8.0f, 2/8.0f, 0.5f/8.0f );
	protected Rect coin4000_uv = new Rect( 6/8.0f, 2/8.0f, 2/8.0f, 0.5f/8.0f );
	protected Rect coinget2_uv = new Rect( 0/8.0f, 4/8.0f, 1/8.0f, 1/8.0f );
	protected Rect coinget3_uv = new Rect( 1/8.0f, 4/8.0f, 1/8.0f, 1/8.0f );
	protected Rect removead_uv = new Rect( 6/8.0f, 5/8.0f, 1/8.0f, 1/8.0f );
	protected Rect none_purchase_uv = new Rect( 0/8.0f, 3.75f/8.0f, 0.25f/8.0f, 0.25f/8.0f );
	/// <summary>
	/// Tint for the grey overlay; Awake gives it 0.5 grey at 0.35 alpha.
	/// </summary>
	protected Color none_col;
	
	protected string min_price = "￥100";
	
	
	public virtual void Awake()
	{
		state = 0;
		purchase_flg = 0;	
		none_purchase = 0;
		item_type = 0;
		index = 0;
		
		// Colour is a struct field that starts at all zeros, so each channel is set here.
		none_col.a = 0.35f;
		none_col.g = 0.5f;
		none_col.b = 0.5f;
		none_col.r = 0.5f;
		
		enable = 1;
	}
	
	// Use this for initialization
	public virtual void Start () 
	{
		// OnGUI draws with these three, so they must be set before the first repaint.
		shoptex = CommonObject.GetShopTexture();
		shopmat = CommonObject.GetShopMaterial();
		itemStyle = CommonObject.GetGUIStyle();
	}
	
	public virtual void OnDestroy()
	{

	}
	
	public virtual void OnGUI()
	{
		GUI.depth = 4;
		
		// Drawing only in repaint events avoids painting the row again for every input event.
		if( Event.current.type == EventType.Repaint ){
			Graphics.DrawTexture( base_pos, shoptex, base_uv, 0, 0, 0, 0, shopmat );
			
			Rect tmp_pos;
			
			// Coin packs 1 to 5 draw the coin icon plus an amount badge, 12 units right and 10
			// down from the icon. The badge is 32x16 for type 1 and 48x16 for the others, all
			// scaled.
			if( item_type <= 5 ){
				Graphics.DrawTexture( icon_pos, shoptex, icon_coin_uv, 0, 0, 0, 0 );
				tmp_pos = icon_pos;
				tmp_pos.y += 10 *DeviceInfo.ResolutionWidth;
				switch(item_type){
				    case 1:
						tmp_pos.x += 12 *DeviceInfo.ResolutionWidth;
						tmp_pos.width = 32 *DeviceInfo.ResolutionWidth;
						tmp_pos.height = 16 *DeviceInfo.ResolutionWidth;
				        Graphics.DrawTexture( tmp_pos, shoptex, coin50_uv, 0, 0, 0, 0 );
				        break;
				    case 2:
						tmp_pos.x += 12 *DeviceInfo.ResolutionWidth;
						tmp_pos.width = 48 *DeviceInfo.ResolutionWidth;
						tmp_pos.height = 16 *DeviceInfo.ResolutionWidth;
				        Graphics.DrawTexture( tmp_pos, shoptex, coin350_uv, 0, 0, 0, 0 );
				        break;
				    case 3:
						tmp_pos.x += 12 *DeviceInfo.ResolutionWidth;
						tmp_pos.width = 48 *DeviceInfo.ResolutionWidth;
						tmp_pos.height = 16 *DeviceInfo.ResolutionWidth;
				        Graphics.DrawTexture( tmp_pos, shoptex, coin800_uv, 0, 0, 0, 0 );
				        break;
				    case 4:
						tmp_pos.x += 12 *DeviceInfo.ResolutionWidth;
						tmp_pos.width = 48 *DeviceInfo.ResolutionWidth;
						tmp_pos.height = 16 *DeviceInfo.ResolutionWidth;
				        Graphics.DrawTexture( tmp_pos, shoptex, coin1800_uv, 0, 0, 0, 0 );
				        break;
				    case 5:
						tmp_pos.x += 12 *DeviceInfo.ResolutionWidth;
						tmp_pos.width = 48 *DeviceInfo.ResolutionWidth;
						tmp_pos.height = 16 *DeviceInfo.ResolutionWidth;
				        Graphics.DrawTexture( tmp_pos, shoptex, coin4000_uv, 0, 0, 0, 0 );
				        break;
				}
			}else if( item_type <= 6 ){
				Graphics.DrawTexture( icon_pos, shoptex, icon_vacum_uv, 0, 0, 0, 0 );
			}else if( item_type <= 8 ){
				Graphics.DrawTexture( icon_pos, shoptex, icon_coin_uv, 0, 0, 0, 0 );
				tmp_pos = icon_pos;
				if( item_type == 7 ){
					Graphics.DrawTexture( icon_pos, shoptex, coinget2_uv, 0, 0, 0, 0 );
				}else{
					Graphics.DrawTexture( icon_pos, shoptex, coinget3_uv, 0, 0, 0, 0 );
				}
			}else if( item_type == 10 ){
				Graphics.DrawTexture( icon_pos, shoptex, removead_uv, 0, 0, 0, 0 );
			}else if( item_type <= 19 ){
				switch(item_type){
				    case 13:
				        Graphics.DrawTexture( icon_pos, shoptex, icon_helm_uv, 0, 0, 0, 0 );
				        break;
				    case 14:
				        Graphics.DrawTexture( icon_pos, shoptex, icon_bracelet_uv, 0, 0, 0, 0 );
				        break;
				    case 15:
				        Graphics.DrawTexture( icon_pos, shoptex, icon_armor_uv, 0, 0, 0, 0 );
				        break;
				    case 16:
				        Graphics.DrawTexture( icon_pos, shoptex, icon_shield_uv, 0, 0, 0, 0 );
				        break;
				    case 17:
				        Graphics.DrawTexture( icon_pos, shoptex, icon_sword_uv, 0, 0, 0, 0 );
				        break;
				    case 18:
				        Graphics.DrawTexture( icon_pos, shoptex, icon_hammer_uv, 0, 0, 0, 0 );
				        break;
				    case 19:
				        Graphics.DrawTexture( icon_pos, shoptex, icon_boots_uv, 0, 0, 0, 0 );
				        break;
				}
			}else if( item_type == 99 ){
				Graphics.DrawTexture( icon_pos, shoptex, icon_coin_uv, 0, 0, 0, 0 );
			}
			
			string setstr = null;
			string setstr2 = null;
			string price = null;
			// Default text layout: the name starts 75 units right and 22 down from the bar, a
			// second line sits 14 below it, and the price sits 195 units right.
			float text_posx = base_pos.x +75 *DeviceInfo.ResolutionWidth;
			float text_posy = base_pos.y +22 *DeviceInfo.ResolutionHeight;
			float text_posx2 = base_pos.x +195 *DeviceInfo.ResolutionWidth;
			float text_posy2 = base_pos.y +22 *DeviceInfo.ResolutionHeight;
			
			itemStyle.alignment = TextAnchor.UpperLeft;
			
			// Only type 6 fills the second line; every other type gets an empty string there.
			setstr2 = string.Empty;
			switch(item_type){
				case 99:
					setstr = SelectText_Language("FREE コイン", "COIN FREE");
					price = "FREE";
					break;
				case 1:
					setstr = SelectText_Language("コイン 50枚", "COIN x50");
					// Each paid item asks GetPrice with a product id and a yen string as the
					// second argument.
					price = GooglePlayIAB_v3.GetPrice( "quabevia_shop50", "¥100" );
					break;
				case 2:
					setstr = SelectText_Language("コイン 350枚", "COIN x350");
					price = GooglePlayIAB_v3.GetPrice( "quabevia_shop350", "¥500" );
					break;
				case 3:
					// Types 3 to 5 move the price 5 units left, to 190.
					text_posx2 = base_pos.x +190 *DeviceInfo.ResolutionWidth;
					setstr = SelectText_Language("コイン 800枚", "COIN x800");
					price = GooglePlayIAB_v3.GetPrice( "quabevia_shop800", "¥1000" );
					break;
				case 4:
					text_posx2 = base_pos.x +190 *DeviceInfo.ResolutionWidth;
					setstr = SelectText_Language("コイン 1800枚", "COIN x1800");
					price = GooglePlayIAB_v3.GetPrice( "quabevia_shop1800", "¥1800" );
					break;
				case 5:
					text_posx2 = base_pos.x +190 *DeviceInfo.ResolutionWidth;
					setstr = SelectText_Language("コイン 4000枚", "COIN x4000");
					price = GooglePlayIAB_v3.GetPrice( "quabevia_shop4000", "¥4000" );
					break;
				case 6:
					// Type 6 splits its name over two lines, so the text starts higher (14) and
					// further right (90).
					text_posx = base_pos.x +90 *DeviceInfo.ResolutionWidth;;
					text_posy = base_pos.y +14 *DeviceInfo.ResolutionHeight;
					setstr = "Power of";
					setstr2 = "  Cyclon";
					price = GooglePlayIAB_v3.GetPrice( "powerofcyclone", "¥100" );
					break;
				case 7:
					setstr = SelectText_Language("コインゲットx2", "COIN GETx2");
					price = GooglePlayIAB_v3.GetPrice( "powerofcoin_get2", "¥250" );
					break;
				case 8:
					setstr = SelectText_Language("コインゲットx3", "COIN GETx3");
					price = GooglePlayIAB_v3.GetPrice( "powerofcoin_get3", "¥450" );
					break;
				case 10:
					setstr = SelectText_Language("広告削除", "Remove ADS");
					price = GooglePlayIAB_v3.GetPrice( "pocremove_ads", "¥100" );
					break;
				case 13:
					setstr = SelectText_Language("カブトセット", "Prizeset Helm");
					price = GooglePlayIAB_v3.GetPrice( "pocprizesethelm", "¥100" );
					break;
				case 14:
					setstr = SelectText_Language("ブレスレットセット", "Prizeset Bracelet");
					price = GooglePlayIAB_v3.GetPrice( "pocprizesetbracelet", "¥100" );
					break;
				case 15:
					setstr = SelectText_Language("ヨロイセット", "Prizeset Armor");
					price = GooglePlayIAB_v3.GetPrice( "pocprizesetarmor", "¥100" );
					break;
				case 16:
					setstr = SelectText_Language("シールドセット", "Prizeset Shield");
					price = GooglePlayIAB_v3.GetPrice( "pocprizesetshield", "¥100" );
					break;
				case 17:
					setstr = SelectText_Language("ソードセット", "Prizeset Sword");
					price = GooglePlayIAB_v3.GetPrice( "pocprizesetsword", "¥100" );
					break;
				case 18:
					setstr = SelectText_Language("ハンマーセット", "Prizeset Hammer");
					price = GooglePlayIAB_v3.GetPrice( "pocprizesethammer", "¥100" );
					break;
				case 19:
					setstr = SelectText_Language("ブーツセット", "Prizeset Boots");
					price = GooglePlayIAB_v3.GetPrice( "pocprizesetboots", "¥100" );
					break;
			}
			// Types without a case, such as 9 or 11, leave setstr and price null.
			GUI.Label( new Rect( text_posx, text_posy, 128*DeviceInfo.ResolutionWidth, 64*DeviceInfo.ResolutionHeight ), setstr, itemStyle );
			GUI.Label( new Rect( text_posx, text_posy +14*DeviceInfo.ResolutionHeight, 128*DeviceInfo.ResolutionWidth, 64*DeviceInfo.ResolutionHeight ), setstr2, itemStyle );
			GUI.Label( new Rect( text_posx2, text_posy2, 64*DeviceInfo.ResolutionWidth, 32*DeviceInfo.ResolutionHeight ), price, itemStyle );
			
			
			// The overlay is drawn last so that it covers the bar, icon and text.
			if( none_purchase != 0 ){
				Graphics.DrawTexture( none_pos, shoptex, none_purchase_uv, 0, 0, 0, 0, none_col );
			}
		}
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if( enable == 0 ){
			return;
		}
		
		// Paid path: 0 tap, 1 ProductData, 2 wait for confirmation, 3 InAppPurchase, 4
		// EndPurchase, then back to 0. State 5 is entered when payments are disallowed and ends
		// when the message is closed.
		switch( state ){
			case 0:
				// PurchaseItemCtl runs before PushBtn so that an item made unbuyable this frame
				// can't also be tapped this frame.
				PurchaseItemCtl();
				PushBtn();
				break;
			case 1:
				
				MedalSound.MenuSet();
				
				// When payments are disallowed, the message is shown and state 5 waits for it to
				// close before returning to idle.
				if( ProjManage.canmakePayment != 0 ){
					ProductData();
				}else{
					SetMessage( "購入", "App内での購入は許可されていません。",
						"Purchase", "In-app purchases are not allowed." );
					state = 5;
				}
				break;
			case 2:
				// With StoreGet.inapptest nonzero, the message wait is skipped. Types that show no
				// message also pass through here at once.
				if( StoreGet.inapptest == 0){
					if( CheckMessageEnd() == true )
						state++;
				}else{
					state++;
				}
				break;
			case 3:
				InAppPurchase();
				break;
			case 4:
				EndPurchase();
				break;
			case 5:
				if( CheckMessageEnd() == true ){
					Debug.Log("メッセージ終了");
					purchase_flg = 0;state = 0;
				}
				break;
			case 6:
				Destroy(gameObject);
				break;
			// Free-coin path set up by PushBtn for type 99: stop the music, open the offer view,
			// then wait for it to close before playing the music again.
			case 10:
				MedalSound.BGMStopReq();
				state++;
				break;
			case 11:
				state++;
				QuabeviaTapjoy.ShowOffer();
				// Purchase_flg is cleared as soon as the view opens, not when it closes.
				purchase_flg = 0;		//強制終了
				Debug.Log("show offer");
				break;
				
			case 12:
				if( QuabeviaTapjoy.IsViewClosed() == true ){
					QuabeviaTapjoy.ViewCloseEnd();
					Debug.Log("bgm replay");
					MedalSound.BGMPlayReq();
					state = 0;
				}
				break;
		}
	}
	
	/// <summary>
	/// Marks the item unbuyable when buying it would have no effect. The cyclone is unbuyable while
	/// its vacuum flag is set, the multipliers while one is active, ad removal once ads are already
	/// removed, and prize sets once their prize is at the level maximum. Prize indexes 0 to 6 map
	/// to types 13 to 19. Nothing in this class sets none_purchase back to 0.
	/// </summary>
	public virtual void PurchaseItemCtl()
	{
		switch( item_type ){
			case 6:	//吸い出し君
				if( VacumBtn.GetVacumFlag() == true ){
					SetNonePurchase(1);
				}
				break;
			case 7:
				if( MedalGetMulti.state != 0 ){
					SetNonePurchase(1);
				}
				break;
			case 8:
				if( MedalGetMulti.state != 0 ){
					SetNonePurchase(1);
				}
				break;
			case 10:
				if( ProjManage.removeAds != 0 ){
					SetNonePurchase(1);
				}
				break;
			case 13:
				if( PrizeManage.CheckPrizeEffectNum(0) >= PrizeManage.GetPrizeLevelMax() ){
					SetNonePurchase(1);
				}
				break;
			case 14:
				if( PrizeManage.CheckPrizeEffectNum(1) >= PrizeManage.GetPrizeLevelMax() ){
					SetNonePurchase(1);
				}
				break;
			case 15:
				if( PrizeManage.CheckPrizeEffectNum(2) >= PrizeManage.GetPrizeLevelMax() ){
					SetNonePurchase(1);
				}
				break;
			case 16:
				if( PrizeManage.CheckPrizeEffectNum(3) >= PrizeManage.GetPrizeLevelMax() ){
					SetNonePurchase(1);
				}
				break;
			case 17:
				if( PrizeManage.CheckPrizeEffectNum(4) >= PrizeManage.GetPrizeLevelMax() ){
					SetNonePurchase(1);
				}
				break;
			case 18:
				if( PrizeManage.CheckPrizeEffectNum(5) >= PrizeManage.GetPrizeLevelMax() ){
					SetNonePurchase(1);
				}
				break;
			case 19:
				if( PrizeManage.CheckPrizeEffectNum(6) >= PrizeManage.GetPrizeLevelMax() ){
					SetNonePurchase(1);
				}
				break;
		}
	}
	
	public virtual void PushBtn()
	{
		if( none_purchase == 1 ){
			return;
		}
		
		// Fire1 is pressed this frame, and CheckOptionInput must be nonzero, before any hit test
		// is made.
		if( Input.GetButtonDown("Fire1") ){
			if( ProjManage.CheckOptionInput() != 0 ){
				Vector3 pos = new Vector3();	
				pos = Input.mousePosition;
				// Input.mousePosition counts y from the bottom of the screen, while GUI rects
				// count it from the top, so y is flipped.
				pos.y = Screen.height - pos.y;
				
				// Sub_pos stores the right and bottom edges in its width and height fields, and
				// the test below compares against them as edges. The hit area runs from 173 units
				// right and 12 down from the bar to the bar's far corner.
				Rect sub_pos = new Rect(
					base_pos.x +173 *DeviceInfo.ResolutionWidth, base_pos.y +12 *DeviceInfo.ResolutionHeight,
					base_pos.x +base_pos.width, base_pos.y +base_pos.height );
				
					if(	sub_pos.x <= pos.x && sub_pos.width >= pos.x &&
						sub_pos.y <= pos.y && sub_pos.height >= pos.y ){
						purchase_flg = 1;
						state++;
						
						// Free coins jump straight to state 10 instead of taking the paid path
						// through state 1.
						if( item_type == 99 ){
							state = 10;
						}
					}
			}
		}
	}
	
	
	/// <summary>
	/// Moves from state 1 forward: every branch ends with the final state++, and most also add one
	/// here. Coin packs and prize sets go 1 to 3 and skip the confirmation wait. Types 6, 7, 8 and
	/// 10 show the product's title and description, then go 1 to 2 and wait in state 2 for the
	/// message to close.
	/// </summary>
	public virtual void ProductData()
	{
		// Flg is 1 for 6, 7, 8 and 10 through case fall-through, and is read only by the platform
		// check below.
		int flg = 0;
		switch(item_type){
		    case 6:
		        
		    case 7:
		        
		    case 8:
				
		    case 10:
				flg = 1;
		        break;
				
			default:
				break;
		}
		GoogleSkuInfo goods = null;
		if( Application.platform == RuntimePlatform.IPhonePlayer && StoreGet.inapptest == 0 && flg == 1 ){
		}
		switch(item_type){
		    case 1:
				state++;
		        break;
		    case 2:
		        state++;
		        break;
		    case 3:
		        state++;
		        break;
		    case 4:
		        state++;
		        break;
		    case 5:
		        state++;
		        break;
			case 6:
				goods = GooglePlayIAB_v3.GetSkuInfo( "powerofcyclone" );
				// Goods is used without a null check, so the lookup must return an entry for this
				// id.
				AndroidMesWindow.SetMessage( goods.title, goods.description );
				break;
			case 7:
				goods = GooglePlayIAB_v3.GetSkuInfo( "powerofcoin_get2" );
				AndroidMesWindow.SetMessage( goods.title, goods.description );
				break;
			case 8:
				goods = GooglePlayIAB_v3.GetSkuInfo( "powerofcoin_get3" );
				AndroidMesWindow.SetMessage( goods.title, goods.description );
				break;
			case 10:
				goods = GooglePlayIAB_v3.GetSkuInfo( "pocremove_ads" );
				AndroidMesWindow.SetMessage( goods.title, goods.description );
				break;
			
			case 13:
				state++;
				break;
			
			case 14:
				state++;
				break;
				
			case 15:
				state++;
				break;
				
			case 16:
				state++;
				break;
				
			case 17:
				state++;
				break;
				
			case 18:
				state++;
				break;
				
			case 19:
				state++;
				break;
		}
		state++;
	}
	
	public virtual void InAppPurchase()
	{
		// State is advanced before the grant call, so the next frame goes to EndPurchase however
		// the call ends.
		if( Application.platform == RuntimePlatform.IPhonePlayer && StoreGet.inapptest == 0 ){
		}
		state++;
		switch(item_type){
		    case 1:
		        StoreGet.GetCoinType1();
		        break;
		    case 2:
		        StoreGet.GetCoinType2();
		        break;
		    case 3:
		        StoreGet.GetCoinType3();
		        break;
		    case 4:
		        StoreGet.GetCoinType4();
		        break;
		    case 5:
		        StoreGet.GetCoinType5();
		        break;
			case 6:
				StoreGet.GetVacuum();
				break;
			case 7:
				StoreGet.GetCoinGet2();
				break;
			case 8:
				StoreGet.GetCoinGet3();
				break;
			case 10:
				StoreGet.GetCRemoveAds();
				break;
			case 13:
				StoreGet.GetHelm();
				break;
			case 14:
				StoreGet.GetBrecelet();
				break;
			case 15:
				StoreGet.GetArmor();
				break;
			case 16:
				StoreGet.GetShield();
				break;
			case 17:
				StoreGet.GetSword();
				break;
			case 18:
				StoreGet.GetHammer();
				break;
			case 19:
				StoreGet.GetBoots();
				break;
		}
	}
	/// <summary>
	/// Polls StoreGet.EndPurchase each frame while in state 4; a nonzero value clears the tap flag
	/// and returns the row to idle.
	/// </summary>
	public virtual void EndPurchase()
	{
		if( StoreGet.EndPurchase() != 0 ){
			purchase_flg = 0;
			state = 0;
		}
	}
	
	/// <summary>
	/// Rows are 52 units apart, starting at 60, and y is scaled after the offset is added. For
	/// index 3, base y = (60 + 104) × ResolutionHeight. The bar is 256 units wide and centred,
	/// because x is half the screen width minus 128 scaled units.
	/// </summary>
	public virtual void SetType( int type, int idx )
	{
		item_type = type;
		index = idx;
		
			base_pos = new Rect( Screen.width/2f -128 *DeviceInfo.ResolutionWidth, 60, 256, 64 );
			base_pos.y += 52*(index-1);
			base_pos.y *= DeviceInfo.ResolutionHeight;
			base_pos.width *= DeviceInfo.ResolutionWidth;
			base_pos.height *= DeviceInfo.ResolutionHeight;
			
			// The overlay shares the bar's corner, moved 14 units down, and its width and height
			// are multiplied from their current values.
			none_pos.x = base_pos.x;
			none_pos.y = base_pos.y;
			none_pos.y += 14*DeviceInfo.ResolutionHeight;
			none_pos.width *= DeviceInfo.ResolutionWidth;
			none_pos.height *= DeviceInfo.ResolutionHeight;
			
			base_uv = new Rect( 0.0f, 0.75f, 1.0f, 0.25f );
		
		// A default 32x32 icon sits 14 units inside the bar's left edge, at 75 + 52 × (index - 1).
		icon_pos = new Rect( Screen.width/2f -114 *DeviceInfo.ResolutionWidth, 75, 32, 32 );
		icon_pos.y += 52*(index-1);
		icon_pos.y *= DeviceInfo.ResolutionHeight;
		icon_pos.width *= DeviceInfo.ResolutionWidth;
		icon_pos.height *= DeviceInfo.ResolutionHeight;
		
		// Prize-set types get a wider 64x40 icon, flush with the bar's left edge and 5 units
		// higher.
		if( item_type >= 13 && item_type <= 50 ){
			icon_pos = new Rect( Screen.width/2f -128*DeviceInfo.ResolutionWidth, 70, 64, 40 );
			icon_pos.y += 52*(index-1);
			icon_pos.y *= DeviceInfo.ResolutionHeight;
			icon_pos.width *= DeviceInfo.ResolutionWidth;
			icon_pos.height *= DeviceInfo.ResolutionHeight;
		}
	}
	
	public virtual int CheckPurchase()
	{
		return purchase_flg;
	}
	
	//消去する
	public virtual void Delete()
	{
		// Update destroys the object on its next run; enable is set so that this happens even if
		// the row was disabled.
		state = 6;
		enable = 1;
	}
	
	public virtual void SetNonePurchase( int flg )
	{
		none_purchase = flg;
	}
	
	/// <summary>
	/// Returns the row to idle with no tap pending, whatever step it was in.
	/// </summary>
	public virtual void ClrBtn()
	{
		state = 0;
		purchase_flg = 0;
	}
	
	public virtual void SetEnable( int flg )
	{
		enable = flg;
	}
	
	public virtual string SelectText_Language( System.String name_jp, System.String name_en )
	{
		// 0 selects the first string and any other value selects the second; SetMessage below uses
		// the same test.
		if( DeviceInfo.Language() == 0 ){
			return name_jp;
		}else{
			return name_en;
		}
	}
	
	//メッセージ終了確認.
	public virtual bool CheckMessageEnd()
	{
		// Turns the message window's integer result into a bool: any nonzero value means the
		// message has ended.
		if( AndroidMesWindow.CheckMessageEnd() != 0 ){
			return true;
		}else{
			return false;
		}
	}
	
	//同メッセージ表示
	private void SetMessage( System.String title, System.String mes, System.String title_en, System.String mes_en )
	{
		if( DeviceInfo.Language() == 0 ){
			AndroidMesWindow.SetMessage( title, mes );
		}else{
			AndroidMesWindow.SetMessage( title_en, mes_en );
		}
	}
	
	//同メッセージ表示
	private void SetMessageWait( System.String title, System.String mes, System.String title_en, System.String mes_en )
	{
		// Picks the text exactly as SetMessage does.
		if( DeviceInfo.Language() == 0 ){
			AndroidMesWindow.SetMessage( title, mes );
		}else{
			AndroidMesWindow.SetMessage( title_en, mes_en );
		}
	}
	
	public virtual void Main()
	{
		
	}
}
