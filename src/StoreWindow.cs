/*
 * Runs the in-game shop screen: it draws the background, the coin total, three tabs and an info
 * mark, and fills up to seven item slots with clones of a prefab. Start builds the first tab and a
 * back button. Update then drives an integer state machine that shows a purchase notice, waits for
 * the player to close it, and polls tabs, the info mark and buttons. A press on one slot disables
 * every other slot until it is released. A released back button deletes the items, hands input
 * back to the game and destroys this object. The fields state, push_btn and sel_tab carry the
 * progress between frames.
 */
using UnityEngine;

[System.Serializable]
public class StoreWindow : MonoBehaviour
{

	/// <summary>
	/// Start replaces this and statusbar with CommonObject.GetTexture(), so both draw from one
	/// texture through different UV rects, and any Inspector value is replaced.
	/// </summary>
	public Texture backtex;
	public Texture statusbar;
	Texture shoptex;

	GUIStyle itemStyle;

	BackBtn backbtn;
	/// <summary>
	/// Template that SetTab clones for each filled slot; the clones are placed at the origin and
	/// activated one by one.
	/// </summary>
	public StoreItem item_prefab;
	/// <summary>
	/// Slots 1 to 7. Null marks an empty slot, and the code null-checks every slot before use. Tab
	/// 0 fills six slots, tab 1 fills seven, and tab 2 fills three or four.
	/// </summary>
	public StoreItem item1;
	public StoreItem item2;
	public StoreItem item3;
	public StoreItem item4;
	public StoreItem item5;
	public StoreItem item6;
	public StoreItem item7;

	//状態
	public int state;
	//押したボタンの種類
	public int push_btn;
	//選択してるタブ
	int sel_tab;

	Rect back_pos;
	/// <summary>
	/// UV rects are normalized from 0 to 1 over the texture and are passed as the source rect of
	/// Graphics.DrawTexture. Each screen rect below is paired with one of them.
	/// </summary>
	Rect back_uv = new Rect(0.625f, 0.46875f, 0.25f, 0.03125f);
	Rect bar_pos;
	Rect bar_uv = new Rect(0.625f, 0.40625f, 0.03125f, 0.0625f);
	Rect tab_pos1;
	Rect tab_pos2;
	Rect tab_pos3;
	Rect tab_nosel_uv = new Rect(0.25f, 0.625f, 0.25f, 0.125f);
	Rect tab_sel_uv = new Rect(0.5f, 0.625f, 0.25f, 0.125f);
	Rect info_pos;
	Rect info_mark_uv = new Rect(0.875f, 0.625f, 0.125f, 0.125f);

	public void Awake()
	{
		// Switches input to the option mode that CheckTabSelect and CheckSelInfo require; state 4
		// switches back with SetGameInput.
		ProjManage.SetOptionInput();
	}

	//初期化
	public void Start()
	{
		backtex = CommonObject.GetTexture();
		statusbar = CommonObject.GetTexture();
		shoptex = CommonObject.GetShopTexture();

		// The rects are computed once, so later changes to Screen.width or Screen.height do not
		// move them.
		back_pos = new Rect(0, 0, Screen.width, Screen.height);
		bar_pos = new Rect(0, 0, Screen.width, 32 * DeviceInfo.ResolutionHeight);
		// The tabs are 64 units wide and sit side by side around the screen centre. With
		// Screen.width 480 and a scale of 1, tab 1 spans 144 to 208, tab 2 spans 208 to 272, tab 3
		// spans 272 to 336, and the info mark spans 344 to 376.
		tab_pos1 = new Rect(Screen.width / 2f - 96 * DeviceInfo.ResolutionWidth
						   , 30 * DeviceInfo.ResolutionHeight
						   , 64 * DeviceInfo.ResolutionWidth
						   , 32 * DeviceInfo.ResolutionHeight);
		tab_pos2 = new Rect(Screen.width / 2f - 32 * DeviceInfo.ResolutionWidth
						   , 30 * DeviceInfo.ResolutionHeight
						   , 64 * DeviceInfo.ResolutionWidth
						   , 32 * DeviceInfo.ResolutionHeight);
		tab_pos3 = new Rect(Screen.width / 2f + 32 * DeviceInfo.ResolutionWidth
						   , 30 * DeviceInfo.ResolutionHeight
						   , 64 * DeviceInfo.ResolutionWidth
						   , 32 * DeviceInfo.ResolutionHeight);
		info_pos = new Rect(Screen.width / 2f + 104 * DeviceInfo.ResolutionWidth
						   , 30 * DeviceInfo.ResolutionHeight
						   , 32 * DeviceInfo.ResolutionWidth
						   , 32 * DeviceInfo.ResolutionHeight);

		sel_tab = 0;
		// Clearing the slots first makes the delete pass in SetTab skip any references the
		// Inspector assigned, so it only deletes clones.
		item1 = null;
		item2 = null;
		item3 = null;
		item4 = null;
		item5 = null;
		item6 = null;
		item7 = null;

		// The items are built before the back button is placed. Setting state 0 lets the first
		// Update decide whether to show the notice.
		SetTab(sel_tab);
		backbtn = PopUpManage.BackBtn();
		backbtn.Put();
		state = 0;
		push_btn = -1;

		itemStyle = CommonObject.GetGUIStyle();
	}

	//GUI
	public void OnGUI()
	{
		// Sets the depth of this GUI; controls with a lower depth draw on top of it.
		GUI.depth = 5;

		// OnGUI runs for several event types in a frame, and the textures are drawn only during
		// Repaint so they are drawn once per frame.
		if (Event.current.type.Equals(EventType.Repaint))
		{
			Graphics.DrawTexture(back_pos, backtex, back_uv, 0, 0, 0, 0);
			Graphics.DrawTexture(bar_pos, statusbar, bar_uv, 0, 0, 0, 0);

			// The coin total is read on every repaint, so purchases show without an explicit
			// refresh.
			string str = "Coin : " + Score.GetTotalScore().ToString();
			float posx = 30*DeviceInfo.ResolutionWidth;
			float posy = 8*DeviceInfo.ResolutionHeight;
			float sizex = 128*DeviceInfo.ResolutionWidth;
			float sizey = 72*DeviceInfo.ResolutionWidth;
			GUI.Label(new Rect(posx, posy, sizex, sizey), str, itemStyle);

			// Each tab uses the selected UV only when its index matches sel_tab, and exactly one
			// tab is highlighted at a time.
			if (sel_tab != 0)
				Graphics.DrawTexture(tab_pos1, shoptex, tab_nosel_uv, 0, 0, 0, 0);
			else
				Graphics.DrawTexture(tab_pos1, shoptex, tab_sel_uv, 0, 0, 0, 0);
			str = "Coin";
			GUI.Label(new Rect(tab_pos1.x + 18*DeviceInfo.ResolutionWidth, tab_pos1.y + 8*DeviceInfo.ResolutionHeight, tab_pos1.xMax, tab_pos1.yMax), str, itemStyle);

			if (sel_tab != 1)
				Graphics.DrawTexture(tab_pos2, shoptex, tab_nosel_uv, 0, 0, 0, 0);
			else
				Graphics.DrawTexture(tab_pos2, shoptex, tab_sel_uv, 0, 0, 0, 0);
			str = "Prize";
			GUI.Label(new Rect(tab_pos2.x + 16*DeviceInfo.ResolutionWidth, tab_pos2.y + 8*DeviceInfo.ResolutionHeight, tab_pos2.xMax, tab_pos2.yMax), str, itemStyle);

			if (sel_tab != 2)
				Graphics.DrawTexture(tab_pos3, shoptex, tab_nosel_uv, 0, 0, 0, 0);
			else
				Graphics.DrawTexture(tab_pos3, shoptex, tab_sel_uv, 0, 0, 0, 0);
			str = "Special";
			GUI.Label(new Rect(tab_pos3.x + 12*DeviceInfo.ResolutionWidth, tab_pos3.y + 8*DeviceInfo.ResolutionHeight, tab_pos3.xMax, tab_pos3.yMax), str, itemStyle);

			// The info mark has no label; a click on it is detected by CheckSelInfo.
			Graphics.DrawTexture(info_pos, shoptex, info_mark_uv, 0, 0, 0, 0);
		}
	}

	//処理
	public void Update()
	{
		switch (state)
		{
			case 0:
				// A shop_info of 0 means the notice has not been confirmed yet.
				if (StateSystem.shop_info == 0)
					state = 10;
				else
					state = 2;
				break;
			case 1:
				// The state waits until the message window reports an end. Setting shop_info makes
				// later passes through state 0, such as after a tab change, go straight to 2.
				if (AndroidMesWindow.CheckMessageEnd() != 0)
				{
					StateSystem.shop_info = 1;
					state++;
				}
				break;
			case 2:
				// The tab test runs first, so a click on a tab that is not selected never reaches
				// the info or button checks in the same frame.
				if (CheckTabSelect() != 0)
				{
					MedalSound.ButtonTab();
					state = 6;
				}
				else if (CheckSelInfo() != 0)
				{
					MedalSound.MenuSet();
					// A click on the info mark goes to state 10, so the notice appears again even
					// after shop_info is 1.
					state = 10;
				}
				else
					BtnCtl();
				break;
			case 3:
				// Stays in state 3 until BtnEnd moves it to 2 or 4.
				BtnEnd();
				break;
			case 4:
				// Closing the shop returns input to the game, deletes the live clones, and
				// destroys this window.
				ProjManage.SetGameInput();
				if (item1 != null)
					item1.Delete();
				if (item2 != null)
					item2.Delete();
				if (item3 != null)
					item3.Delete();
				if (item4 != null)
					item4.Delete();
				if (item5 != null)
					item5.Delete();
				if (item6 != null)
					item6.Delete();
				if (item7 != null)
					item7.Delete();
				Destroy(gameObject);
				break;
			case 6:
				// The items are rebuilt for the new sel_tab, and state 0 then routes to 2 because
				// the notice was already confirmed.
				SetTab(sel_tab);
				state = 0;
				break;
			case 10:
				// Language 0 gets the Japanese text and any other value gets the English text.
				// When paidflg is 0, extra lines about the ad-removal item are added.
				if (DeviceInfo.Language() == 0) 
				{
					if (ProjManage.paidflg == 0)
					{
						AndroidMesWindow.SetMessage("購入時の注意事項", "アプリを誤って削除してしまい\nバックアップデータが消えた場合\n" +
						                            "購入したアイテムは戻ってきませんのでご注意ください。\nバックアップソフトなどを使いバックアップを取ることをおすすめいたします。\n" +
						                            "ただし、広告削除アイテムを購入した場合のみ\n再度ショップから購入ボタンを押していただくことで\n" +
						                            "無料にて、広告削除アイテムをご購入いただけます。\n");
					}
					else
					{
						AndroidMesWindow.SetMessage("購入時の注意事項", "アプリを誤って削除してしまい\nバックアップデータが消えた場合\n" +
						                            "購入したアイテムは戻ってきませんのでご注意ください。\nバックアップソフトなどを使いバックアップを取ることをおすすめいたします。");
					}
				}
				else
				{
					if (ProjManage.paidflg == 0)
					{
						AndroidMesWindow.SetMessage("Attention", "Informal Noh play and accidentally deleted the application\n" +
						                            "If the backup data is gone\n" +
						                            "Please note that items purchased can not be restored.\nHowever, if you purchased an item only remove ads\n" +
						                            "You can buy from the shop button again\nFree of charge, purchase items ads removed.\n");
					}
					else
					{
						AndroidMesWindow.SetMessage("Attention", "Informal Noh play and accidentally deleted the application\n" +
						                            "If the backup data is gone\n" +
						                            "Please note that items purchased can not be restored.");
					}
				}
				// State 1 then waits for this message to be closed.
				state = 1;
				break;
		}
	}

	//ボタンを押した時の制御
	public void BtnCtl()
	{
		// Only one press is taken per frame. The back button wins over the slots, and lower slot
		// numbers win over higher ones.
		push_btn = -1;
		if (backbtn.CheckBackControl() != 0)
			push_btn = 0;
		else if (item1 != null && item1.CheckPurchase() != 0)
			push_btn = 1;
		else if (item2 != null && item2.CheckPurchase() != 0)
			push_btn = 2;
		else if (item3 != null && item3.CheckPurchase() != 0)
			push_btn = 3;
		else if (item4 != null && item4.CheckPurchase() != 0)
			push_btn = 4;
		else if (item5 != null && item5.CheckPurchase() != 0)
			push_btn = 5;
		else if (item6 != null && item6.CheckPurchase() != 0)
			push_btn = 6;
		else if (item7 != null && item7.CheckPurchase() != 0)
			push_btn = 7;

		if (push_btn >= 0)
		{
			Debug.Log("push btn : " + push_btn);
			// Every slot other than the pressed one is cleared and disabled. The back button is
			// disabled too, except when it is the pressed control, so the pressed control is the
			// only live one while state is 3.
			switch (push_btn)
			{
				case 0:
					if (item1 != null)
					{
						item1.ClrBtn();
						item1.SetEnable(0);
					}
					if (item2 != null)
					{
						item2.ClrBtn();
						item2.SetEnable(0);
					}
					if (item3 != null)
					{
						item3.ClrBtn();
						item3.SetEnable(0);
					}
					if (item4 != null)
					{
						item4.ClrBtn();
						item4.SetEnable(0);
					}
					if (item5 != null)
					{
						item5.ClrBtn();
						item5.SetEnable(0);
					}
					if (item6 != null)
					{
						item6.ClrBtn();
						item6.SetEnable(0);
					}
					if (item7 != null)
					{
						item7.ClrBtn();
						item7.SetEnable(0);
					}
					break;
				case 1:
					backbtn.SetEnable(0);
					if (item2 != null)
					{
						item2.ClrBtn();
						item2.SetEnable(0);
					}
					if (item3 != null)
					{
						item3.ClrBtn();
						item3.SetEnable(0);
					}
					if (item4 != null)
					{
						item4.ClrBtn();
						item4.SetEnable(0);
					}
					if (item5 != null)
					{
						item5.ClrBtn();
						item5.SetEnable(0);
					}
					if (item6 != null)
					{
						item6.ClrBtn();
						item6.SetEnable(0);
					}
					if (item7 != null)
					{
						item7.ClrBtn();
						item7.SetEnable(0);
					}
					break;
				case 2:
					backbtn.SetEnable(0);
					if (item1 != null)
					{
						item1.ClrBtn();
						item1.SetEnable(0);
					}
					if (item3 != null)
					{
						item3.ClrBtn();
						item3.SetEnable(0);
					}
					if (item4 != null)
					{
						item4.ClrBtn();
						item4.SetEnable(0);
					}
					if (item5 != null)
					{
						item5.ClrBtn();
						item5.SetEnable(0);
					}
					if (item6 != null)
					{
						item6.ClrBtn();
						item6.SetEnable(0);
					}
					if (item7 != null)
					{
						item7.ClrBtn();
						item7.SetEnable(0);
					}
					break;
				case 3:
					backbtn.SetEnable(0);
					if (item1 != null)
					{
						item1.ClrBtn();
						item1.SetEnable(0);
					}
					if (item2 != null)
					{
						item2.ClrBtn();
						item2.SetEnable(0);
					}
					if (item4 != null)
					{
						item4.ClrBtn();
						item4.SetEnable(0);
					}
					if (item5 != null)
					{
						item5.ClrBtn();
						item5.SetEnable(0);
					}
					if (item6 != null)
					{
						item6.ClrBtn();
						item6.SetEnable(0);
					}
					if (item7 != null)
					{
						item7.ClrBtn();
						item7.SetEnable(0);
					}
					break;
				case 4:
					backbtn.SetEnable(0);
					if (item1 != null)
					{
						item1.ClrBtn();
						item1.SetEnable(0);
					}
					if (item2 != null)
					{
						item2.ClrBtn();
						item2.SetEnable(0);
					}
					if (item3 != null)
					{
						item3.ClrBtn();
						item3.SetEnable(0);
					}
					if (item5 != null)
					{
						item5.ClrBtn();
						item5.SetEnable(0);
					}
					if (item6 != null)
					{
						item6.ClrBtn();
						item6.SetEnable(0);
					}
					if (item7 != null)
					{
						item7.ClrBtn();
						item7.SetEnable(0);
					}
					break;
				case 5:
					backbtn.SetEnable(0);
					if (item1 != null)
					{
						item1.ClrBtn();
						item1.SetEnable(0);
					}
					if (item2 != null)
					{
						item2.ClrBtn();
						item2.SetEnable(0);
					}
					if (item3 != null)
					{
						item3.ClrBtn();
						item3.SetEnable(0);
					}
					if (item4 != null)
					{
						item4.ClrBtn();
						item4.SetEnable(0);
					}
					if (item6 != null)
					{
						item6.ClrBtn();
						item6.SetEnable(0);
					}
					if (item7 != null)
					{
						item7.ClrBtn();
						item7.SetEnable(0);
					}
					break;
				case 6:
					backbtn.SetEnable(0);
					if (item1 != null)
					{
						item1.ClrBtn();
						item1.SetEnable(0);
					}
					if (item2 != null)
					{
						item2.ClrBtn();
						item2.SetEnable(0);
					}
					if (item3 != null)
					{
						item3.ClrBtn();
						item3.SetEnable(0);
					}
					if (item4 != null)
					{
						item4.ClrBtn();
						item4.SetEnable(0);
					}
					if (item5 != null)
					{
						item5.ClrBtn();
						item5.SetEnable(0);
					}
					if (item7 != null)
					{
						item7.ClrBtn();
						item7.SetEnable(0);
					}
					break;
				case 7:
					backbtn.SetEnable(0);
					if (item1 != null)
					{
						item1.ClrBtn();
						item1.SetEnable(0);
					}
					if (item2 != null)
					{
						item2.ClrBtn();
						item2.SetEnable(0);
					}
					if (item3 != null)
					{
						item3.ClrBtn();
						item3.SetEnable(0);
					}
					if (item4 != null)
					{
						item4.ClrBtn();
						item4.SetEnable(0);
					}
					if (item5 != null)
					{
						item5.ClrBtn();
						item5.SetEnable(0);
					}
					if (item6 != null)
					{
						item6.ClrBtn();
						item6.SetEnable(0);
					}
					break;
			}
			// The state moves from 2 to 3, and BtnEnd then watches for the release.
			state++;
		}
	}
	//ボタンを離した時の制御
	public void BtnEnd()
	{
		// The slot fields are read without a null check here, because BtnCtl only sets push_btn to
		// 1 to 7 for a non-null slot.
		switch (push_btn)
		{
			case 0:
				// A back button that reports its action moves the state from 3 to 4, and the next
				// Update closes the shop.
				if (backbtn.CheckBack() != 0)
					state++;
				break;
			case 1:
				// When CheckPurchase returns 0 the press has ended, and input polling resumes in
				// state 2.
				if (item1.CheckPurchase() == 0)
					state = 2;
				break;
			case 2:
				if (item2.CheckPurchase() == 0)
					state = 2;
				break;
			case 3:
				if (item3.CheckPurchase() == 0)
					state = 2;
				break;
			case 4:
				if (item4.CheckPurchase() == 0)
					state = 2;
				break;
			case 5:
				if (item5.CheckPurchase() == 0)
					state = 2;
				break;
			case 6:
				if (item6.CheckPurchase() == 0)
					state = 2;
				break;
			case 7:
				if (item7.CheckPurchase() == 0)
					state = 2;
				break;
		}

		// Any change of state away from 3 (to 2 or to 4) turns every control back on. While the
		// press is still held, nothing is re-enabled.
		if (state != 3)
		{
			Debug.Log("end btn " + state);
			backbtn.SetEnable(1);
			if (item1 != null)
				item1.SetEnable(1);
			if (item2 != null)
				item2.SetEnable(1);
			if (item3 != null)
				item3.SetEnable(1);
			if (item4 != null)
				item4.SetEnable(1);
			if (item5 != null)
				item5.SetEnable(1);
			if (item6 != null)
				item6.SetEnable(1);
			if (item7 != null)
				item7.SetEnable(1);
		}
	}

	//タブの設定
	public void SetTab(int tab)
	{
		// The previous tab's clones are deleted and the slots are nulled, so a slot this tab does
		// not fill stays empty instead of keeping an old item.
		if (item1 != null)
			item1.Delete();
		if (item2 != null)
			item2.Delete();
		if (item3 != null)
			item3.Delete();
		if (item4 != null)
			item4.Delete();
		if (item5 != null)
			item5.Delete();
		if (item6 != null)
			item6.Delete();
		if (item7 != null)
			item7.Delete();

		item1 = null;
		item2 = null;
		item3 = null;
		item4 = null;
		item5 = null;
		item6 = null;
		item7 = null;
		Vector3 v = new Vector3(0, 0, 0);
		switch (tab)
		{
			// item6 is created first with a second argument of 1, and slots 1 to 5 follow with 2
			// to 6. Slot 7 stays empty on this tab.
			case 0://コイン
				item6 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item6.gameObject.SetActive(true);
				item6.SetType(99, 1);
				item1 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item1.gameObject.SetActive(true);
				item1.SetType(1, 2);
				item2 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item2.gameObject.SetActive(true);
				item2.SetType(2, 3);
				item3 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item3.gameObject.SetActive(true);
				item3.SetType(3, 4);
				item4 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item4.gameObject.SetActive(true);
				item4.SetType(4, 5);
				item5 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item5.gameObject.SetActive(true);
				item5.SetType(5, 6);
				break;
			case 1://プライズ
				item1 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item1.gameObject.SetActive(true);
				item1.SetType(13, 1);
				// The item for each prize index from 0 to 6 is marked as not purchasable once its
				// effect count reaches the level maximum from PrizeManage.
				if (PrizeManage.CheckPrizeEffectNum(0) >= PrizeManage.GetPrizeLevelMax())
					item1.SetNonePurchase(1);
				item2 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item2.gameObject.SetActive(true);
				item2.SetType(14, 2);
				if (PrizeManage.CheckPrizeEffectNum(1) >= PrizeManage.GetPrizeLevelMax())
					item2.SetNonePurchase(1);
				item3 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item3.gameObject.SetActive(true);
				item3.SetType(15, 3);
				if (PrizeManage.CheckPrizeEffectNum(2) >= PrizeManage.GetPrizeLevelMax())
					item3.SetNonePurchase(1);
				item4 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item4.gameObject.SetActive(true);
				item4.SetType(16, 4);
				if (PrizeManage.CheckPrizeEffectNum(3) >= PrizeManage.GetPrizeLevelMax())
					item4.SetNonePurchase(1);
				item5 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item5.gameObject.SetActive(true);
				item5.SetType(17, 5);
				if (PrizeManage.CheckPrizeEffectNum(4) >= PrizeManage.GetPrizeLevelMax())
					item5.SetNonePurchase(1);
				item6 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item6.gameObject.SetActive(true);
				item6.SetType(18, 6);
				if (PrizeManage.CheckPrizeEffectNum(5) >= PrizeManage.GetPrizeLevelMax())
					item6.SetNonePurchase(1);
				item7 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item7.gameObject.SetActive(true);
				item7.SetType(19, 7);
				if (PrizeManage.CheckPrizeEffectNum(6) >= PrizeManage.GetPrizeLevelMax())
					item7.SetNonePurchase(1);
				break;
			case 2://スペシャル
				item1 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item1.gameObject.SetActive(true);
				item1.SetType(7, 1);
				// The first two specials are blocked while MedalGetMulti.state is not 0. The third
				// is blocked while the vacuum flag is set or CheckOn is not 0.
				if (MedalGetMulti.state != 0)
					item1.SetNonePurchase(1);
				item2 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item2.gameObject.SetActive(true);
				item2.SetType(8, 2);
				if (MedalGetMulti.state != 0)
					item2.SetNonePurchase(1);
				item3 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
				item3.gameObject.SetActive(true);
				item3.SetType(6, 3);
				if (VacumBtn.GetVacumFlag() || VacumBtn.CheckOn() != 0)
					item3.SetNonePurchase(1);
				// The fourth slot exists only when paidflg is 0, and it is blocked once removeAds
				// is not 0.
				if (ProjManage.paidflg == 0)
				{
					item4 = (StoreItem)Instantiate(item_prefab, v, Quaternion.identity);
					item4.gameObject.SetActive(true);
					item4.SetType(10, 4);
					if (ProjManage.removeAds != 0)
						item4.SetNonePurchase(1);
				}
				break;
		}
	}

	//タブの選択
	public int CheckTabSelect()
	{
		// Returns 1 only when a new tab is hit this frame, and sel_tab is updated as a side
		// effect.
		int ret = 0;
		if (Input.GetButtonDown("Fire1") && ProjManage.CheckOptionInput() != 0)
		{
			Vector3 pos;
			pos = Input.mousePosition;
			// Input.mousePosition has its origin at the bottom left, while the GUI rects use the
			// top left, so y is flipped. For example, on a 800 high screen a mouse y of 760
			// becomes 40, which is inside the tab band from 30 to 62 at scale 1.
			pos.y = Screen.height - pos.y;
			// The current tab is skipped, so a click on it returns 0. Edges are inclusive, so a
			// point on a shared edge such as x 208 goes to the first tab checked that is not
			// selected.
			if (sel_tab != 0
				&& tab_pos1.x <= pos.x && tab_pos1.x + tab_pos1.width >= pos.x
				&& tab_pos1.y <= pos.y && tab_pos1.y + tab_pos1.height >= pos.y)
			{
				sel_tab = 0;
				ret = 1;
			}
			else if (sel_tab != 1
				&& tab_pos2.x <= pos.x && tab_pos2.x + tab_pos2.width >= pos.x
				&& tab_pos2.y <= pos.y && tab_pos2.y + tab_pos2.height >= pos.y)
			{
				sel_tab = 1;
				ret = 1;
			}
			else if (sel_tab != 2
				&& tab_pos3.x <= pos.x && tab_pos3.x + tab_pos3.width >= pos.x
				&& tab_pos3.y <= pos.y && tab_pos3.y + tab_pos3.height >= pos.y)
			{
				sel_tab = 2;
				ret = 1;
			}
		}
		return ret;
	}

	//説明書を開くボタンを選択
	public int CheckSelInfo()
	{
		int ret = 0;
		// Uses the same flipped, inclusive hit test as the tabs, against the info mark.
		if (Input.GetButtonDown("Fire1") && ProjManage.CheckOptionInput() != 0)
		{
			Vector3 pos;
			pos = Input.mousePosition;
			pos.y = Screen.height - pos.y;
			if (info_pos.x <= pos.x && info_pos.x + info_pos.width >= pos.x
				&& info_pos.y <= pos.y && info_pos.y + info_pos.height >= pos.y)
				ret = 1;
		}
		return ret;
	}
	public void Main()
	{

	}
}
