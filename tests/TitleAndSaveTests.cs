/*
 * Drives whole scenes through the TestWorld harness to check the title screen, the daily gift and
 * the game's save cycle, each test judging only by drawn texts, the Debug log and static fields.
 * Most tests launch a scene, tap screen coordinates, then check what was drawn and the coins held
 * in Score.score or TitleStateSystem.coin. A saved game is made by launching TestModel and
 * broadcasting OnApplicationQuit, and Relaunch then starts a scene against that save. Static state
 * such as Debug.output and the system language is set within a test and put back in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleAndSaveTests : IDisposable
{
	/// <summary>
	/// Collects every Debug line of one test, so asserts can check whether the more-apps link was
	/// opened.
	/// </summary>
	readonly List<string> log = new List<string>();

	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts with an empty log.
	/// </summary>
	public TitleAndSaveTests() { Debug.output = log.Add; }

	public void Dispose()
	{
		// Output and language are static and outlive the test; the device-info test switches to
		// Japanese, which would change the help textures of later tests if left set.
		Debug.output = Console.WriteLine;
		Application.systemLanguage = SystemLanguage.English;
	}

	// A first launch of the game, left with a quit, so the next launch has a saved game.
	static void SavedGame()
	{
		TestWorld.Start("TestModel");
		Score.score = 77;
		// Quitting is what writes the save file, so the 77 coins reach disk only here.
		PlayerLoop.Broadcast("OnApplicationQuit");
	}

	// The coin field the title and the game share (offset 48 of the save file).
	static int SavedCoin()
	{
		return BitConverter.ToInt32(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "dk93kdkd09mm")), 48);
	}

	// A new game opens the help from the welcome screen; two taps close it and give input to the game.
	static void NewGame()
	{
		TestWorld.Start("TestModel");
		// A new game opens the first help page by itself, and main-game input stays off until both
		// pages are closed.
		Assert.True(TestWorld.Drawn("texture help1 at"));
		TestWorld.Tap(320, 500);
		TestWorld.Tap(320, 500);
		Assert.Equal(1, ProjManage.CheckMainGameInput());
	}

	[Fact]
	public void TitleLoadsTheGameOnATapAboveTheStripOnly()
	{
		TestWorld.Start("Title", 5);
		// y 900 lies in the button strip, so this tap neither loads the game nor shows the loading
		// text.
		TestWorld.Tap(320, 900, 5);	// in the strip, between HELP and MORE
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.False(TestWorld.Drawn("Now Loading..."));

		TestWorld.Tap(320, 300, 1);
		Assert.True(TestWorld.Drawn("Now Loading..."));
		// The scene switch lands within two frames of the loading text.
		TestWorld.Frames(2);
		Assert.Equal("TestModel", Application.loadedLevelName);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void TitleHelpTurnsTwoPagesAndClosesWhileMoreAndTitleIgnoreTaps()
	{
		SavedGame();
		TestWorld.Relaunch("Title", 5);
		// The left end of the strip opens help; while it is open only help input is live, so the
		// MORE tap below turns to page two instead of opening the thank-you message.
		TestWorld.Tap(100, 900);
		Assert.True(TestWorld.Drawn("texture help1 at"));
		Assert.Equal(1, ProjManage.CheckHelpInput());
		Assert.Equal(0, ProjManage.CheckMoreInput());
		TestWorld.Tap(500, 900);	// on MORE
		Assert.True(TestWorld.Drawn("texture help2 at"));
		// A tap above the strip on the second page closes help without loading the game or
		// reaching MORE.
		TestWorld.Tap(320, 300);	// above the strip
		Assert.False(TestWorld.Drawn("texture help"));
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.False(TestWorld.Drawn("Thank you!"));
		Assert.DoesNotContain(log, l => l.Contains("more-apps"));

		TestWorld.Tap(500, 900);	// MORE listens again
		Assert.True(TestWorld.Drawn("Thank you!"));
	}

	[Fact]
	public void DailyGiftPaysOnceTheMessageClosesThenOnlyOpensTheLinkThatDay()
	{
		SavedGame();
		TestWorld.Relaunch("Title", 5);
		string notice = GUI.drawn.Find(d => d.Contains("15 coins and press gift"));
		Assert.NotNull(notice);
		TestWorld.Frames(2);
		Assert.NotEqual(notice, GUI.drawn.Find(d => d.Contains("15 coins and press gift")));

		// The title reads the coins the game saved, 77, before any gift is paid.
		int coins = TitleStateSystem.coin;
		Assert.Equal(77, coins);	// what the game wrote
		// Tapping MORE on a gift day shows the promise only; the coins stay put and no link is
		// opened.
		TestWorld.Tap(500, 900, 5);
		Assert.True(TestWorld.Drawn("You'll have 15 coins!"));
		Assert.Equal(coins, TitleStateSystem.coin);
		Assert.DoesNotContain(log, l => l.Contains("more-apps"));

		// Closing the message pays: 77 becomes 92, today's date goes into more_year, more_month
		// and more_day, and the link is logged.
		TestWorld.Tap(320, 900, 5);	// closes the message, on neither button
		Assert.Equal(coins + 15, TitleStateSystem.coin);
		Assert.Equal(DateTime.Now.DayOfYear, new DateTime(TitleStateSystem.more_year, TitleStateSystem.more_month, TitleStateSystem.more_day).DayOfYear);
		Assert.Contains(log, l => l.Contains("more-apps"));
		Assert.False(TestWorld.Drawn("press gift"));

		// The game reads the title's coins and day, and writes the day back.
		TestWorld.Relaunch("TestModel");
		Assert.Equal(coins + 15, Score.score);
		// The game writes the day back on quit, so the next title launch treats the gift as taken.
		PlayerLoop.Broadcast("OnApplicationQuit");
		TestWorld.Relaunch("Title", 5);
		Assert.False(TestWorld.Drawn("press gift"));
		log.Clear();
		// With the day already paid, MORE opens the link at once, with no message and no coins.
		TestWorld.Tap(500, 900, 5);
		Assert.False(TestWorld.Drawn("Thank you!"));
		Assert.Contains(log, l => l.Contains("more-apps"));
		Assert.Equal(coins + 15, TitleStateSystem.coin);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void NoSavedGameMeansNoGift()
	{
		// Without a save file the title offers no gift, opens the link straight from MORE and
		// writes no save of its own.
		TestWorld.Start("Title", 5);
		Assert.False(TestWorld.Drawn("press gift"));
		TestWorld.Tap(500, 900, 5);
		Assert.False(TestWorld.Drawn("Thank you!"));
		Assert.Contains(log, l => l.Contains("more-apps"));
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "dk93kdkd09mm")));
	}

	[Fact]
	public void GameSavesEveryMinuteOnPauseAndOnQuitAndTheNextStartLoadsIt()
	{
		NewGame();
		// No save file: a new game with the starting values.
		Assert.Equal(0, StateSystem.save_flg);
		// Sixty is both the starting coin count and the starting maximum.
		Assert.Equal(60, Score.score);
		Assert.Equal(60, StateSystem.GetCoinMax());
		Assert.Equal(1, Exp.level);

		Score.score = 123;
		Score.score_buy = 7;
		Exp.level = 4;
		Exp.exp = 5;
		Exp.exp_max = 20;
		// AddCoinMax raises the maximum by 3, read back after the relaunch as 63.
		StateSystem.AddCoinMax();
		VacumBtn.SetVacumFlag(false);
		BattleManage.EnemyDeadCount = 3;
		BattleManage.OrbNum = 2;
		PrizeManage.prize_level[2] = 1;
		PrizeManage.prize_get[3, 4] = 1;
		// After 1700 frames the file does not hold the new score yet, and 120 frames later it
		// does, which brackets the timed save.
		TestWorld.Frames(1700);
		Assert.NotEqual(123, SavedCoin());
		TestWorld.Frames(120);
		Assert.Equal(123, SavedCoin());

		Score.score = 50;
		// Pause and quit each save at once, so the file holds 50 and then 40.
		PlayerLoop.Broadcast("OnApplicationPause", true);
		Assert.Equal(50, SavedCoin());
		Score.score = 40;
		PlayerLoop.Broadcast("OnApplicationQuit");
		Assert.Equal(40, SavedCoin());

		TestWorld.Relaunch("TestModel");
		Assert.Equal(1, StateSystem.save_flg);
		Assert.Equal(40, Score.score);
		Assert.Equal(7, Score.score_buy);
		Assert.Equal(4, Exp.level);
		Assert.Equal(5, Exp.exp);
		Assert.Equal(20, Exp.exp_max);
		Assert.Equal(63, StateSystem.GetCoinMax());
		Assert.False(VacumBtn.GetVacumFlag());
		Assert.Equal(3, BattleManage.EnemyDeadCount);
		Assert.Equal(2, BattleManage.OrbNum);
		// The prize level set above is read back through CheckPrizeEffectNum.
		Assert.Equal(1, PrizeManage.CheckPrizeEffectNum(2));
		Assert.Equal(1, PrizeManage.prize_get[3, 4]);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void ResumeAddsCoinsUpToTheMaximumAndWelcomesBackUntilAClick()
	{
		NewGame();
		Score.score = 10;
		PlayerLoop.Broadcast("OnApplicationPause", true);
		// Moving the saved minute back fakes time away: 10 coins plus the 100 earned are capped at
		// the maximum of 60, so the message reports 50 collected.
		StateSystem.minute -= 800;	// 800 minutes away: 100 coins at 8 minutes each
		PlayerLoop.Broadcast("OnApplicationPause", false);
		TestWorld.Frames(2);
		Assert.Equal(60, Score.score);
		Assert.True(TestWorld.Drawn("you have collected\n50 coins."));
		Assert.Equal(0, ProjManage.CheckMainGameInput());

		// A press that moved is no click.
		Input.Press(320, 500);
		TestWorld.Frames(1);
		Input.Drag(320, 600);
		TestWorld.Frames(1);
		Input.Release();
		TestWorld.Frames(2);
		Assert.True(TestWorld.Drawn("Welcome back!"));

		// A still tap closes the welcome, gives input back to the game and leaves the time scale
		// at 1.
		TestWorld.Tap(320, 500);
		Assert.False(TestWorld.Drawn("Welcome back!"));
		Assert.Equal(1, ProjManage.CheckMainGameInput());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void BackgroundCoinsComeFasterWithBoots()
	{
		TestWorld.Fresh();
		// Stamps the current minute so that the shift below counts as 30 minutes away, which earn
		// 3 coins bare, 6 with boots at level 1 and 10 at the top level.
		StateSystem.SaveDateTime();
		StateSystem.minute -= 30;
		Assert.Equal(3, StateSystem.BackGroundRegen());
		PrizeManage.prize_level[6] = 1;
		Assert.Equal(6, StateSystem.BackGroundRegen());
		PrizeManage.prize_level[6] = PrizeManage.prize_level_max;
		Assert.Equal(10, StateSystem.BackGroundRegen());
	}

	[Fact]
	public void ACoinComesEveryRecoveryIntervalButNotPastTheMaximum()
	{
		NewGame();
		Score.score = 58;
		// A time of 2 runs out within 65 frames, so 58 rises to 59 and the countdown restarts at
		// the medal recovery time.
		Score.time = 2;
		TestWorld.Frames(65);
		Assert.Equal(59, Score.score);
		Assert.Equal(PrizeManage.GetMedalRecoveryTime(), Score.GetTimeCount());

		// At the maximum the countdown still runs out, but no coin is added.
		Score.score = 60;
		Score.time = 1;
		TestWorld.Frames(35);
		Assert.Equal(60, Score.score);
	}

	[Fact]
	public void HelpButtonShowsTwoPagesWithoutAdsThenGivesInputBack()
	{
		NewGame();
		TestWorld.Frames(10);
		Assert.True(TestWorld.Drawn("MelletiaAd"));
		// The tap at (600, 700) hits the in-game help button; the ad is hidden while help is up
		// and returns once both pages close.
		TestWorld.Tap(600, 700);
		Assert.True(TestWorld.Drawn("texture help1 at"));
		Assert.False(TestWorld.Drawn("MelletiaAd"));
		Assert.Equal(0, ProjManage.CheckMainGameInput());
		TestWorld.Tap(320, 500);
		Assert.True(TestWorld.Drawn("texture help2 at"));
		TestWorld.Tap(320, 500, 10);
		Assert.False(TestWorld.Drawn("texture help"));
		Assert.True(TestWorld.Drawn("MelletiaAd"));
		Assert.Equal(1, ProjManage.CheckMainGameInput());
	}

	[Fact]
	public void DeviceInfoScalesBySmallerAxisAndHelpPagesFollowScaleAndLanguage()
	{
		TestWorld.Fresh();
		// Scale 2 puts the 960-high title image at y 88, leaving (1136 - 960) / 2 = 88 above and
		// below on the taller screen.
		Screen.height = 1136;
		PlayerLoop.LoadScene("Title");
		TestWorld.Frames(3);
		Assert.Equal(2f, DeviceInfo.ResolutionWidth);
		Assert.Equal(2f, DeviceInfo.ResolutionHeight);
		Assert.True(TestWorld.Drawn("Title: texture tex at (0,88 640x960)"));
		// The strip moves down with the taller screen, so help opens at y 1100 instead of 900.
		TestWorld.Tap(100, 1100);
		Assert.True(TestWorld.Drawn("texture help1 at"));

		TestWorld.Fresh();
		// At 480 by 640 the smaller axis gives 480 / 320 = 1.5, while the height keeps its own
		// ratio of 640 / 480, and the Japanese half-scale help page is chosen.
		Screen.width = 480;
		Screen.height = 640;
		Application.systemLanguage = SystemLanguage.Japanese;
		PlayerLoop.LoadScene("Title");
		TestWorld.Frames(3);
		Assert.Equal(1.5f, DeviceInfo.ResolutionWidth);
		Assert.Equal(640 / 480f, DeviceInfo.ResolutionHeight);
		TestWorld.Tap(100, 600);
		Assert.True(TestWorld.Drawn("texture help1_half_jp at"));
	}
}
