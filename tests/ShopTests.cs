using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop, billing, offer wall and ads, driven through the game scene. The billing stand-in answers
/// unpaid unless a test calls GoogleIAB.TestSetPaid; the points of the offer wall come only from
/// TapjoyPlugin.TestAwardPoints.
/// </summary>
public class ShopTests
{
	// The game board of a new game reached from the title, its help closed.
	static void Board()
	{
		TestWorld.Start("Title", 5);
		TestWorld.Tap(320, 300, 40);
		TestWorld.Tap(320, 300);
		TestWorld.Tap(320, 300);
	}

	static StoreWindow Window() { return TestWorld.Find<StoreWindow>(); }
	static void OpenShop() { TestWorld.Tap(560, 70, 15); }
	static void Tab(int tab) { TestWorld.Tap(192 + 128 * tab, 92); }
	// The buy button of the item in row 1 to 7.
	static void Buy(int row) { TestWorld.Tap(490, 196 + 104 * (row - 1), 6); }
	// A tap on no button: closes the message on screen.
	static void CloseMessage() { TestWorld.Tap(100, 830, 6); }
	static int Items() { return Object.FindObjectsOfType(typeof(StoreItem)).Length; }
	static bool Banner() { return TestWorld.Find<MelletiaBannerView>() != null; }

	static void OpenShopPastNotice()
	{
		OpenShop();
		CloseMessage();
	}

	[Fact]
	public void ShopButtonOpensPausedShopWithNoticeOnFirstVisitAndBackReturnsToGame()
	{
		Board();
		OpenShop();
		Assert.NotNull(Window());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, ProjManage.CheckOptionInput());
		Assert.True(TestWorld.Drawn("Attention"));
		// The notice counts as seen only once it is closed.
		Assert.Equal(0, StateSystem.shop_info);
		CloseMessage();
		Assert.Equal(1, StateSystem.shop_info);
		Assert.False(TestWorld.Drawn("Attention"));

		TestWorld.Tap(28, 32, 5);
		Assert.Null(Window());
		Assert.Equal(1, ProjManage.CheckMainGameInput());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(TestWorld.Drawn("StoreBtn: texture"));

		OpenShop();
		Assert.False(TestWorld.Drawn("Attention"));
		TestWorld.Tap(560, 92);
		Assert.True(TestWorld.Drawn("Attention"));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void BackButtonClosesTheShopOnlyOnRelease()
	{
		Board();
		OpenShopPastNotice();
		BackBtn back = PopUpManage.BackBtn();
		Input.Press(28, 32);
		TestWorld.Frames(20);
		Assert.Equal(1, back.CheckBackControl());
		Assert.Equal(0, back.CheckBack());
		Assert.NotNull(Window());
		Input.Release();
		TestWorld.Frames(4);
		Assert.Null(Window());
		Assert.False(TestWorld.Drawn("BackBtn"));
		// A press that begins off the button does not count.
		OpenShop();
		Input.Press(300, 500);
		TestWorld.Frames(2);
		Input.Drag(28, 32);
		Input.Release();
		TestWorld.Frames(4);
		Assert.NotNull(Window());
	}

	[Fact]
	public void TabsListTheirItemsAndMarkWhatIsNotForSale()
	{
		Board();
		for (int n = 0; n < PrizeManage.GetPrizeLevelMax(); n++) for (int i = 0; i < 6; i++) PrizeManage.AddPrize(0, i);
		MedalGetMulti.SetCoinGet(2);
		OpenShopPastNotice();
		Assert.Equal(6, Items());
		Assert.True(TestWorld.Drawn("COIN FREE"));
		Assert.True(TestWorld.Drawn("COIN x4000"));

		Tab(1);
		Assert.Equal(7, Items());
		Assert.True(TestWorld.Drawn("Prizeset Boots"));
		// The maxed helm set carries the mark, and its button does nothing.
		Assert.True(TestWorld.Drawn("StoreItem: texture shop_tex at (64,148 510x62)"));
		Assert.False(TestWorld.Drawn("StoreItem: texture shop_tex at (64,252 510x62)"));
		Buy(1);
		Assert.Equal(0, StoreGet.state);
		Assert.Equal(2, Window().state);

		// Coin-get runs, and a new game's vacuum is waiting on the board.
		Tab(2);
		Assert.Equal(4, Items());
		Assert.True(TestWorld.Drawn("Remove ADS"));
		for (int row = 1; row <= 3; row++) Assert.True(TestWorld.Drawn("at (64," + (148 + 104 * (row - 1)) + " 510x62)"));
		Assert.False(TestWorld.Drawn("at (64,460 510x62)"));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void UnpaidPurchaseShowsTheProductMessageGrantsNothingAndFreesTheItem()
	{
		Board();
		OpenShopPastNotice();
		Tab(2);
		Buy(1);
		Assert.True(TestWorld.Drawn("コインゲットx2"));
		CloseMessage();
		Assert.Equal(0, MedalGetMulti.state);
		Assert.Equal(0, StoreGet.state);
		Assert.Equal(2, Window().state);

		GoogleIAB.TestSetPaid();
		Buy(1);
		CloseMessage();
		Assert.Equal(2, MedalGetMulti.state);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void PaidPurchasesGrantEachKindAndSaveAndRemovedAdsStayHiddenAfterARelaunch()
	{
		Board();
		TestWorld.Tap(66, 172);
		TestWorld.Frames(920);	// the new game's vacuum runs out
		OpenShopPastNotice();
		GoogleIAB.TestSetPaid();
		Buy(2);
		Assert.Equal(50, Score.score_buy);

		Tab(1);
		GoogleIAB.TestSetPaid();
		Buy(1);
		Assert.Equal(1, PrizeManage.CheckPrizeEffectNum(0));

		Tab(2);
		for (int row = 2; row <= 4; row++)
		{
			GoogleIAB.TestSetPaid();
			Buy(row);
			CloseMessage();
		}
		Assert.Equal(3, MedalGetMulti.state);
		Assert.True(VacumBtn.GetVacumFlag());
		Assert.Equal(0, VacumBtn.CheckHide());
		Assert.Equal(1, ProjManage.removeAds);
		Assert.False(Banner());
		QuabeviaAdManage.AllAdShow();
		TestWorld.Frames(2);
		Assert.False(TestWorld.Drawn("MelletiaAd"));
		Assert.Empty(PlayerLoop.Errors);

		TestWorld.Relaunch("TestModel", 40);
		Assert.Equal(50, Score.score_buy);
		Assert.Equal(1, PrizeManage.CheckPrizeEffectNum(0));
		Assert.Equal(3, MedalGetMulti.state);
		Assert.Equal(1, ProjManage.removeAds);
		Assert.False(Banner());
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void CancelledPurchaseAfterAPaidOneFreesTheShop()
	{
		Board();
		OpenShopPastNotice();
		GoogleIAB.TestSetPaid();
		Buy(2);
		Tab(2);
		Buy(4);
		CloseMessage();
		Assert.Equal(0, ProjManage.removeAds);
		Assert.Equal(0, StoreGet.state);
		Assert.Equal(2, Window().state);
		TestWorld.Tap(28, 32, 5);
		Assert.Null(Window());
	}

	[Fact]
	public void OwnedItemsAreRestoredAtLaunchWithTheirMessageAndAdRemovalStaysOwned()
	{
		TestWorld.Fresh();
		GoogleIAB.TestAddOwned("quabevia_shop350");
		GoogleIAB.TestAddOwned("pocremove_ads");
		PlayerLoop.LoadScene("Title");
		TestWorld.Frames(5);
		TestWorld.Tap(320, 300, 15);
		Assert.Equal(350, Score.score_buy);
		Assert.Equal(1, ProjManage.removeAds);
		Assert.True(TestWorld.Drawn("アイテムを復元しました"));
		Assert.False(Banner());

		var owned = new List<string>();
		System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> got = (purchases, skus) => purchases.ForEach(p => owned.Add(p.productId));
		GoogleIABManager.queryInventorySucceededEvent += got;
		GoogleIAB.queryInventory(new[] { "quabevia_shop350", "pocremove_ads" });
		TestWorld.Frames(2);
		GoogleIABManager.queryInventorySucceededEvent -= got;
		Assert.Equal(new[] { "pocremove_ads" }, owned);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void OfferWallStopsTheMusicUntilClosedAndAwardedPointsBecomeCoinsOnce()
	{
		Board();
		OpenShopPastNotice();
		AudioSource.played.Clear();
		Buy(1);
		Assert.Contains("bgm stopped", AudioSource.played);
		Assert.Equal("bgm", AudioSource.played[AudioSource.played.Count - 1].Split(' ')[0]);
		Assert.Equal(2, Window().state);

		TapjoyPlugin.TestAwardPoints(30);
		TestWorld.Frames(6);
		Assert.Equal(30, Score.score_buy);
		// The points were spent: fetching the balance again adds nothing.
		QuabeviaTapjoy.GetRequest();
		TestWorld.Frames(6);
		Assert.Equal(30, Score.score_buy);

		// Two fetches of the same points: the second spend fails, and is asked again for its 30
		// points (not the 0 left after the coins were taken) 5 seconds later, 3 times at most.
		int failed = 0;
		TapjoyPlugin.spendTapPointsFailed += () => failed++;
		TapjoyPlugin.TestAwardPoints(30);
		TestWorld.Frames(1);
		QuabeviaTapjoy.GetRequest();
		TestWorld.Frames(10);
		Assert.Equal(1, failed);
		TestWorld.Frames(600);
		Assert.Equal(4, failed);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void BannerShowsItsOwnAdWhileAdMobHasNoneRotatesAndHidesDuringHelp()
	{
		TestWorld.Start("TestModel", 40);
		// The help of a new game hides the banner; closing it brings the banner back.
		Assert.False(TestWorld.Drawn("MelletiaAd"));
		TestWorld.Tap(320, 300);
		TestWorld.Tap(320, 300);
		TestWorld.Frames(2);
		Assert.True(TestWorld.Drawn("Banner: label \"MelletiaAd (app 6)\""));
		Assert.Equal(0, AndroidAdMob.Recieve());

		// After its 30 seconds the own banner gives way to AdMob, which fails, so it comes back.
		int off = -1;
		for (int f = 0; f < 960 && off < 0; f++)
		{
			TestWorld.Frames(1);
			if (!TestWorld.Drawn("MelletiaAd")) off = f;
		}
		Assert.InRange(off, 850, 959);
		TestWorld.Frames(1);
		Assert.True(TestWorld.Drawn("MelletiaAd"));

		QuabeviaAdManage.AllAdHide();
		TestWorld.Frames(2);
		Assert.False(Banner());
		QuabeviaAdManage.AllAdShow();
		TestWorld.Frames(2);
		Assert.True(TestWorld.Drawn("MelletiaAd"));
		Assert.Empty(PlayerLoop.Errors);
	}
}
