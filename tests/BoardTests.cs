/*
 * Covers the coin board in the game scene: spending and medal gains with their popups, experience
 * and levels, the bonus each level pays, waves, coin showers and jackpots, NumberTex digits, the
 * CoinShower roulette and the wall. Each test starts a world through TestWorld, calls the static
 * game entry points, steps frames and checks counts, positions, sounds and the drawn log. Figure
 * reads NumberTex's private numarray and num_ketaput fields by reflection, so those field names
 * must stay as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The coin board: medals, experience, waves, coin showers and the wall, in the game scene.</summary>
public class BoardTests
{

	static int Count<T>() { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Length; }

	// The digits a NumberTex draws.
	static string Figure(NumberTex n)
	{
		// GetField returns null for a renamed field, and GetValue then throws
		// NullReferenceException.
		var digits = (int[])typeof(NumberTex).GetField("numarray", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(n);
		int put = (int)typeof(NumberTex).GetField("num_ketaput", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(n);
		// Only the first num_ketaput digits are drawn: digits 4, 2 with a count of 2 give "42".
		return string.Concat(digits.Take(put));
	}

	/// <summary>
	/// Passes when the distance between the points is below eps; the message shows both points.
	/// </summary>
	static void Near(Vector3 want, Vector3 got, float eps = 0.01f) { Assert.True((want - got).magnitude < eps, want + " != " + got); }

	[Fact]
	public void MedalGainsPopUpTheirDigitsAndSpendingTakesCoinsFirst()
	{
		TestWorld.NewGame();
		Score.score = 1; Score.score_buy = 5;
		// Spending takes score first: the first -1 takes score from 1 to 0, the second takes
		// score_buy from 5 to 4.
		Score.ScoreCount(-1);
		Score.ScoreCount(-1);
		Assert.Equal(0, Score.score);
		Assert.Equal(4, Score.score_buy);

		Score.ScoreCount(1);
		// A gain of 1 makes no popup.
		Assert.Equal(0, Count<PopUp_FastImpact>());
		Score.ScoreCount(7);
		TestWorld.Frames(1);
		// After the gain of 1, a gain of 7 leaves popups numbered 7 and 10.
		Assert.Equal(new[] { 7, 10 }, ((PopUp_FastImpact[])UnityEngine.Object.FindObjectsOfType(typeof(PopUp_FastImpact))).Select(p => p.num).OrderBy(n => n));
		Assert.True(TestWorld.Drawn("PopUp7: texture") && TestWorld.Drawn("PopUp10: texture"));
		// The popups remove themselves within 35 frames.
		TestWorld.Frames(35);
		Assert.Equal(0, Count<PopUp_FastImpact>());

		Score.ScoreCount(25);
		var pops = ((PopUp_FastImpact[])UnityEngine.Object.FindObjectsOfType(typeof(PopUp_FastImpact))).OrderBy(p => p.GetPosition().x).ToArray();
		// The three popups for a gain of 25, ordered left to right, carry 10, 2 and 5.
		Assert.Equal(new[] { 10, 2, 5 }, pops.Select(p => p.num));
		// 0 + 1 + 7 + 25 = 33.
		Assert.Equal(33, Score.score);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void ExperienceFillsLevelsUpAndCarriesTheOverflow()
	{
		TestWorld.NewGame();
		Exp.ExpCount(13);
		TestWorld.Frames(10);
		// Experience counts up over frames, so ten frames in it is part way.
		Assert.InRange(Exp.exp, 1, 9);
		Assert.Equal(1, Exp.level);
		TestWorld.Frames(12);
		Assert.Equal(2, Exp.level);
		// Level 1 needs 10 and level 2 needs 20; the 13 gained fills level 1 and leaves 3 over,
		// which counts in after the level-up.
		Assert.Equal(20, Exp.exp_max);
		Assert.Contains("levelup", AudioSource.played);
		Assert.True(TestWorld.Drawn("LEVEL_UP: texture"));
		TestWorld.Frames(30);
		Assert.Equal(3, Exp.exp);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void ExperienceGainedDuringFeverIsPooledUntilItEnds()
	{
		TestWorld.NewGame();
		// State 8 is set by hand to stand for fever. Experience gained meanwhile stays at 0 and is
		// added only once the state returns to 1.
		Exp.SetPool();
		BattleManage.state = 8;
		Exp.ExpCount(5);
		TestWorld.Frames(30);
		Assert.Equal(0, Exp.exp);
		TestWorld.Frames(60);
		Assert.Equal(1, BattleManage.state);
		Assert.Equal(5, Exp.exp);
	}

	[Fact]
	public void EachLevelPaysItsBonusAfterOneSecondAndShowsTheNextIcon()
	{
		TestWorld.NewGame();
		int coin_max = StateSystem.coin_max, prizes = Count<Prize_Counter>();
		Assert.True(TestWorld.Drawn("BonusIcon2: texture"));
		// Five levels: gifts, wall, rapid fire, wave, coin maximum.
		Exp.ExpCount(10 + 20 + 30 + 40 + 50);
		TestWorld.Frames(110);
		Assert.Equal(6, Exp.level);
		// The level is reached before the bonuses are paid; they all land within the next 30
		// frames.
		Assert.False(Wall.wall_flag);
		TestWorld.Frames(30);
		Assert.Equal(prizes + PrizeManage.GetCreateGiftNum(), Count<Prize_Counter>());
		Assert.Equal(1, Count<Tunami>());
		Assert.True(Wall.wall_flag);
		Assert.True(ShootMedal.GetRapidFlag());
		// The coin maximum bonus adds 3.
		Assert.Equal(coin_max + 3, StateSystem.coin_max);
		foreach (string pop in new[] { "PRIZE_GIFT", "POWER_OF_EARTH", "POWER_OF_SEA", "MEDAL_UP", "POWER_OB_COIN" })
			Assert.True(TestWorld.Drawn(pop + ": texture"), pop);
		Assert.True(TestWorld.Drawn("BonusIcon2: texture"));
		// Icon 2 stays drawn after the run of levels, and icon 1 never appears.
		Assert.False(TestWorld.Drawn("BonusIcon1: texture"));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void SavedExperienceGrowsOnAfterARelaunch()
	{
		TestWorld.Start("TestModel");
		Exp.ExpCount(7);
		TestWorld.Frames(30);
		// The pause message is the only save step here; the 7 surviving the relaunch shows that it
		// saves.
		PlayerLoop.Broadcast("OnApplicationPause", true);
		TestWorld.Relaunch("TestModel");
		Assert.Equal(7, Exp.exp);
		Exp.ExpCount(1);
		TestWorld.Frames(30);
		Assert.Equal(8, Exp.exp);
	}

	[Fact]
	public void WaveShakesSweepsMovesTheCameraShowersAndEnds()
	{
		TestWorld.NewGame();
		// A fixed seed keeps the shake and the shower's random draws the same on every run.
		UnityEngine.Random.seed = 3;
		Transform cam = Camera.main.transform;
		Vector3 home = cam.position;
		int medals = TestWorld.Medals().Count;
		StageManage.TunamiPlay();
		TestWorld.Frames(30);
		Assert.Contains("power_of_sea", AudioSource.played);
		Assert.Contains("tunami_1", AudioSource.played);
		Assert.True(TestWorld.Drawn("POWER_OF_SEA: texture"));
		// Thirty frames in, the camera shakes within 0.1 of home, and the sweep is not yet live.
		Assert.True((cam.position - home).magnitude is > 0 and < 0.1f);
		Assert.Equal(0, StageManage.TunamiColli(0));

		TestWorld.Frames(40);
		Assert.Contains("tunami_2", AudioSource.played);
		Assert.True(TestWorld.Find<Tunami>().GetComponent<Animation>().isPlaying);
		// While the sweep runs, TunamiColli reports 1 at 0 and 0 at -10; the push test in
		// MedalLoopTests relies on this split.
		Assert.Equal(1, StageManage.TunamiColli(0));
		Assert.Equal(0, StageManage.TunamiColli(-10));
		TestWorld.Frames(60);
		// Mid-wave the camera moves to a fixed view, checked within 0.3.
		Near(new Vector3(0, 2.449516f, -9.75056f), cam.position, 0.3f);

		TestWorld.Frames(100);
		Assert.Equal(0, StageManage.TunamiColli(0));
		TestWorld.Frames(200);
		Assert.Equal(0, Count<Tunami>());
		Assert.Equal(0, StageManage.CheckTunami());
		Near(home, cam.position);
		// The wave ends with a shower of ten medals, the same number CoinShower(5) drops below.
		Assert.Equal(medals + 10, TestWorld.Medals().Count);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void WaveQueuedDuringFeverStartsAfterTheRunningOne()
	{
		TestWorld.NewGame();
		StageManage.TunamiPlay();
		TestWorld.Frames(5);
		Tunami first = TestWorld.Find<Tunami>();
		BattleManage.state = 8;
		StageManage.TunamiPlay();
		// While fever (state 8) runs, a second request is stocked and no second wave starts.
		TestWorld.Frames(100);
		Assert.Equal(1, BattleManage.state);
		Assert.Equal(1, StageManage.tunami_stock);
		Assert.Equal(1, Count<Tunami>());
		TestWorld.Frames(200);
		// The == on a Unity object is true once it is destroyed, so the first wave has removed
		// itself and the stocked one has taken its place.
		Assert.True(first == null);
		Assert.Equal(0, StageManage.tunami_stock);
		Assert.Equal(1, Count<Tunami>());
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void CoinShowerDropsItsMedalsFromTheBackAndRemovesItself()
	{
		TestWorld.NewGame();
		var before = TestWorld.Medals();
		StageManage.CoinShower(2);
		TestWorld.Frames(120);
		var dropped = TestWorld.Medals().Except(before).ToList();
		// CoinShower(2) drops three medals and, not being a jackpot, leaves jackpot_end at 0.
		Assert.Equal(3, dropped.Count);
		foreach (Item_Medal m in dropped)
			Assert.True(m.transform.position.z == 13 && Mathf.Abs(m.transform.position.x) <= 1.5f);
		Assert.Equal(0, Count<CoinShower>());
		Assert.Equal(0, StageManage.jackpot_end);

		// A wave's shower is no jackpot: its medals fall from the back unthrown too.
		before = TestWorld.Medals();
		StageManage.CoinShower(5);
		TestWorld.Frames(120);
		dropped = TestWorld.Medals().Except(before).ToList();
		Assert.Equal(10, dropped.Count);
		foreach (Item_Medal m in dropped)
			Assert.True(m.transform.position.z == 13 && m.GetComponent<Rigidbody>().velocity == Vector3.zero);
		// Each shower took its counter with it.
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), o => o.name.StartsWith("JackpotNumber"));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void JackPotThrowsMedalsToTheCentreUntilItsPointBudgetIsSpent()
	{
		TestWorld.NewGame();
		UnityEngine.Random.seed = 5;
		var before = TestWorld.Medals();
		StageManage.JackPot(60);
		TestWorld.Frames(300);
		var dropped = TestWorld.Medals().Except(before).ToList();
		int[] cost = { 1, 2, 3, 10 };
		Assert.InRange(dropped.Count, 1, 59);
		// The sixth character of each medal's name indexes the cost table. The total may fall
		// short of the budget of 60 by up to 10, the largest single cost.
		Assert.InRange(dropped.Sum(m => cost[m.name[5] - '0']), 50, 60);
		foreach (Item_Medal m in dropped)
		{
			Vector3 p = m.transform.position, v = m.GetComponent<Rigidbody>().velocity;
			// Throws start at least 4 from the centre at z 5. x * v.x < 0 means the velocity
			// points back toward x = 0, and v.z < 0 sends the medal toward the front.
			Assert.True(Mathf.Abs(p.x) >= 4 && p.z == 5 && p.x * v.x < 0 && v.z < 0);
		}
		Assert.Equal(1, StageManage.jackpot_end);
		Assert.Equal(0, Count<CoinShower>());
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void SuperJackPotCountsUpItsFigureBeforeDropping()
	{
		TestWorld.NewGame();
		var before = TestWorld.Medals().Count;
		StageManage.SuperJackPot(300);
		TestWorld.Frames(5);
		NumberTex figure = TestWorld.Find<NumberTex>();
		// Five frames in, the figure is counting up and no medal has dropped yet.
		Assert.InRange(int.Parse(Figure(figure)), 1, 299);
		// A four-digit figure draws four digit textures.
		Assert.Equal(4, GUI.drawn.Count(d => d.StartsWith("JackpotNumber: texture")));
		Assert.Equal(before, TestWorld.Medals().Count);
		TestWorld.Frames(20);
		// The count-up ends at the full 300 with a leading zero before anything drops.
		Assert.Equal("0300", Figure(figure));
		Assert.Equal(before, TestWorld.Medals().Count);
		// Then it drops, counting down the points left.
		TestWorld.Frames(40);
		Assert.True(TestWorld.Medals().Count > before);
		// Once medals drop, the figure counts the remaining points down.
		Assert.InRange(int.Parse(Figure(figure)), 1, 299);
		TestWorld.Frames(900);
		Assert.Equal(1, StageManage.jackpot_end);
		Assert.Equal(0, Count<CoinShower>());
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void MedalShowerStreamsThePendingMedalsThenStops()
	{
		TestWorld.NewGame();
		StageManage.MedalShower(5);
		TestWorld.Frames(600);
		int count = TestWorld.Medals().Count;
		Assert.Contains("coin_gets", AudioSource.played);
		StageManage.MedalShower(5);
		TestWorld.Frames(300);
		// The second shower adds exactly its 5 medals within 300 frames.
		Assert.Equal(count + 5, TestWorld.Medals().Count);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void NumberTexShowsLeadingZerosOrSuppressesThem()
	{
		TestWorld.Start("Title");
		NumberTex n = new GameObject("Figure").AddComponent<NumberTex>();
		// FirstInit(4, 0) pads to four digits, so 42 shows and draws as "0042".
		n.FirstInit(4, 0);
		n.SetNumber(42);
		TestWorld.Frames(1);
		Assert.Equal("0042", Figure(n));
		Assert.Equal(4, GUI.drawn.Count(d => d.StartsWith("Figure:")));
		// FirstInit(4, 1) suppresses leading zeros, so only two digits are drawn.
		n.FirstInit(4, 1);
		n.SetNumber(42);
		TestWorld.Frames(1);
		Assert.Equal("42", Figure(n));
		Assert.Equal(2, GUI.drawn.Count(d => d.StartsWith("Figure:")));
		n.SetNumber(1203);
		Assert.Equal("1203", Figure(n));
		n.SetNumber(0);
		// Zero still shows one digit rather than none.
		Assert.Equal("0", Figure(n));
	}

	[Fact]
	public void CoinShowerPicksRaritiesByWeightAndDropsFromFixedPoints()
	{
		TestWorld.Start("TestModel");
		StageManage.CoinShower(3);
		CoinShower co = CoinShower.Instance;
		UnityEngine.Random.seed = 7;
		var picks = Enumerable.Range(0, 20000).Select(_ => co.GetRoulette()).ToList();
		// Out of 20000 draws the bounds allow 68 to 72 percent for 0, 20 to 24 for 1, 7 to 8.8 for
		// 2, and up to 0.3 percent, but at least one, for 3.
		Assert.InRange(picks.Count(i => i == 0), 13600, 14400);
		Assert.InRange(picks.Count(i => i == 1), 4000, 4800);
		Assert.InRange(picks.Count(i => i == 2), 1400, 1760);
		Assert.InRange(picks.Count(i => i == 3), 1, 60);
		co.SetTableType(5);
		// Table type 5 only ever gives 0.
		Assert.All(Enumerable.Range(0, 100), _ => Assert.Equal(0, co.GetRoulette()));

		// Jackpot medals alternate sides as the remaining count goes down.
		float[,] points = { { 6, 10 }, { -5, 10 }, { 4, 10 }, { -6, 8 }, { 5, 8 }, { -4, 8 }, { 6, 10 } };
		for (int left = 0; left < 7; left++)
		{
			co.medal_shower = left;
			// The point for 6 left equals the point for 0 left, which fits a table repeating every
			// six.
			Assert.Equal(new Vector3(points[left, 0], points[left, 1], 5), co.GetCoinPos());
		}
		for (int i = 0; i < 100; i++)
		{
			Vector3 p = co.GetCoinPosBack();
			// Back drops stay within 1.5 of the centre, at y 10 to 12 and z 13.
			Assert.True(Mathf.Abs(p.x) <= 1.5f && p.y >= 10 && p.y <= 12 && p.z == 13, p.ToString());
		}
	}

	[Fact]
	public void WallRisesStaysForItsTimeThenSinksAndHides()
	{
		TestWorld.NewGame();
		Wall wall = (Wall)Wall.my_obj.GetComponent(typeof(Wall));
		Assert.False(Wall.my_obj.activeSelf);
		// The hidden wall waits 12 units below the board.
		Assert.Equal(-12, wall.wall1.position.y, 3);
		Wall.SetWall();
		Assert.Contains("power_of_the_earth", AudioSource.played);
		TestWorld.Frames(90);
		Assert.True(TestWorld.Drawn("POWER_OF_EARTH: texture"));
		// Ninety frames after SetWall, both wall parts have risen to within 0.1 below 0.
		Assert.InRange(wall.wall1.position.y, -0.1f, 0);
		Assert.InRange(wall.wall2.position.y, -0.1f, 0);
		TestWorld.Frames(30 * 12);
		Assert.True(Wall.wall_flag && Wall.my_obj.activeSelf);
		// Still up after 450 frames, then down, hidden and back at -12 150 frames later.
		TestWorld.Frames(30 * 5);
		Assert.False(Wall.wall_flag);
		Assert.False(Wall.my_obj.activeSelf);
		Assert.Equal(-12, wall.wall1.position.y, 0);
		Assert.Empty(PlayerLoop.Errors);
	}
}
