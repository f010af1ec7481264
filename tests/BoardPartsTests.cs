/*
 * Drives single board parts in the game scene through TestWorld: the vacuum button, prize
 * placement and collection, popups and bonus numbers, the bot overlay, music switching, effect
 * spawners, the laser trail and small movers. Each test builds a world with NewGame, Start or
 * Fresh, moves it with taps and frame steps, then reads the drawn GUI log, AudioSource.played and
 * the live objects. The helpers find objects by type or exact name, read a width back out of the
 * drawn log, and drop the placed prize loose at the getter. Tests that end on an empty
 * PlayerLoop.Errors also fail on any exception raised by per-frame code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BoardPartsTests
{

	/// <summary>
	/// Every live object of type T as a typed array; callers index it, take its Length or filter it
	/// with Array.FindAll, and the cast assumes the returned array's element type is T.
	/// </summary>
	static T[] All<T>() where T : Object { return (T[])Object.FindObjectsOfType(typeof(T)); }
	/// <summary>
	/// Exact name match, so Named("Medal2") counts only objects called exactly that.
	/// </summary>
	static Transform[] Named(string name) { return Array.FindAll(All<Transform>(), t => t.name == name); }

	// Width of what the named object drew first, -1 when it drew nothing.
	static int DrawnWidth(string who)
	{
		// Only the first log entry for who is read. Its last space-separated token holds the size,
		// and the text before 'x' is the width: for an entry ending "at (0,0 120x40)" the token is
		// "120x40)" and the result is 120.
		string line = GUI.drawn.Find(d => d.StartsWith(who + ":"));
		return line == null ? -1 : int.Parse(line.Substring(line.LastIndexOf(' ') + 1).Split('x')[0]);
	}

	// The prize OnceBonus put on the board, dropped into play at the getter.
	static Prize_Counter PrizeAtGetter()
	{
		Prize_Counter p = TestWorld.Find<Prize_Counter>();
		// A held prize stays kinematic until a medal knocks it, and the getter tests count only
		// loose prizes, so clearing the flag puts it in play.
		p.rigidbody.isKinematic = false;
		// z -6 is the getter position every prize test in this file uses.
		p.transform.position = new Vector3(0, 0, -6);
		return p;
	}

	[Fact]
	public void VacuumTapRunsCycloneThenEndsAfterThirtySeconds()
	{
		TestWorld.NewGame();
		// The gauge width before the tap is the upper bound for the shrinking gauge checked below.
		int full = DrawnWidth("VacumBtn");
		Assert.True(full > 0);
		Assert.True(TestWorld.Find<VacumEffect>().particleEmitter.emit);
		// Cleared so the Contains check sees only sounds played from the tap on.
		AudioSource.played.Clear();
		TestWorld.Tap(66, 172, 12);
		Assert.Equal(1, VacumBtn.CheckOn());
		Assert.False(TestWorld.Find<VacumEffect>().particleEmitter.emit);
		Assert.True(TestWorld.Drawn("POWER_OF_CYCLONE: texture"));
		Assert.Contains("vacum_st", AudioSource.played);

		var seen = new HashSet<CycloneMover>();
		// Sampling every frame catches movers that are spawned and removed between samples: four
		// distinct movers over 60 frames, with three still alive at the end, shows they are
		// replaced over time.
		for (int i = 0; i < 60; i++) { TestWorld.Frames(1); seen.UnionWith(All<CycloneMover>()); }
		Assert.Equal(4, seen.Count);
		// Each lives 1.5 s, pulled toward the vacuum at the front.
		CycloneMover[] live = All<CycloneMover>();
		Assert.Equal(3, live.Length);
		// A negative z force pulls the particles toward the front of the board, where the getter
		// sits at z -6.
		Assert.True(live[0].GetComponent<ParticleAnimator>().force.z < 0);
		Assert.NotEqual(0f, TestWorld.Find<VacumBtn>().transform.eulerAngles.z);
		// Strictly between 1 and full - 1, so the gauge has shrunk but is still drawn while the
		// vacuum runs.
		Assert.InRange(DrawnWidth("VacumBtn"), 1, full - 1);

		// The switch-off falls between 870 and 910 frames stepped after the tap; any change to the
		// duration that moves it outside that window fails here.
		TestWorld.Frames(810);
		Assert.Equal(1, VacumBtn.CheckOn());
		TestWorld.Frames(40);
		Assert.Equal(0, VacumBtn.CheckOn());
		// -1 is DrawnWidth's value for no entry, so the gauge is no longer drawn at all.
		Assert.Equal(-1, DrawnWidth("VacumBtn"));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void SavedRunningVacuumResumes()
	{
		TestWorld.NewGame();
		TestWorld.Tap(66, 172, 100);
		// Truncated to whole units so it can be compared with the truncated value after the
		// relaunch.
		int left = (int)VacumBtn.GetVacumTime();
		StateSystem.GameSave();
		TestWorld.Relaunch("TestModel");
		// The reloaded button must come back in state 3 and on; its remaining time may lose up to
		// two whole units over the save and relaunch but may never gain.
		Assert.Equal(3, VacumBtn.GetState());
		Assert.Equal(1, VacumBtn.CheckOn());
		Assert.InRange((int)VacumBtn.GetVacumTime(), left - 2, left);
	}

	[Fact]
	public void NewGamePlacesSixItemsOnDistinctSlotsAndALoadedGameNone()
	{
		TestWorld.Start("TestModel");
		// Keyed by x and z only, so two items on the same spot collapse into one entry. The prize
		// plus ExpItem1, ExpItem2, one Medal1 and two Medal2 make six items, and six keys means no
		// two share a slot.
		var slots = new HashSet<(float, float)>();
		foreach (Transform t in All<Transform>())
			if (t.GetComponent<Prize_Counter>() != null || t.name.StartsWith("ExpItem") || t.name == "Medal1" || t.name == "Medal2")
				slots.Add((t.position.x, t.position.z));
		Assert.Single(All<Prize_Counter>());
		Assert.Equal(new[] { 1, 1, 1, 2 }, new[] { Named("ExpItem1").Length, Named("ExpItem2").Length, Named("Medal1").Length, Named("Medal2").Length });
		Assert.Equal(6, slots.Count);

		// Relaunching loads the save, and a loaded game places no new prize or medals.
		StateSystem.GameSave();
		TestWorld.Relaunch("TestModel");
		Assert.Empty(All<Prize_Counter>());
		Assert.Empty(All<Item_Medal>());
	}

	[Fact]
	public void PrizeCountsInPlayAtTheGetterWithExperienceOrOverTheSideWithArmor()
	{
		TestWorld.NewGame();
		Prize_Counter p = TestWorld.Find<Prize_Counter>();
		// Moved to the getter position but still kinematic, so this GetItem is not expected to
		// count.
		p.transform.position = new Vector3(0, 0, -6);
		p.GetItem();
		p = PrizeAtGetter();
		// Three units behind the getter the prize is not at the getter, so GetItem leaves the
		// count at 0 and LostItem shows the fall-off popup.
		p.transform.position = new Vector3(0, 0, -3);
		p.GetItem();
		p.LostItem();
		TestWorld.Frames(2);
		Assert.Equal(0, PrizeManage.prize_get[p.type, p.val]);
		Assert.True(TestWorld.Drawn("FALL_OFF: texture"));

		PrizeAtGetter().GetItem();
		Assert.Equal(1, PrizeManage.prize_get[p.type, p.val]);
		TestWorld.Frames(30);
		// The collected prize gives one point of experience, which shows only after the frames let
		// it count up.
		Assert.Equal(1, Exp.GetExp());

		PrizeManage.prize_get[p.type, p.val] = 0;
		// With an Armor level of 1, a prize lost over the side is counted as if it had been
		// collected.
		PrizeManage.prize_level[(int)ePrize.Armor] = 1;
		p.LostItem();
		Assert.Equal(1, PrizeManage.prize_get[p.type, p.val]);
	}

	[Fact]
	public void CompletedSetOpensTheCollectionWindowWithItsCursorUntilATap()
	{
		TestWorld.NewGame();
		Prize_Counter p = PrizeAtGetter();
		// Adds the other five of the six values of p's type, so the GetItem below completes the
		// set.
		for (int i = 0; i < 6; i++) if (i != p.val) PrizeManage.AddPrizeOnly(p.type, i);
		AudioSource.played.Clear();
		p.GetItem();
		TestWorld.Frames(2);
		Assert.Equal(1, PrizeManage.CheckPrizeEffectNum(p.type));
		// Completing the set clears the count of the value that completed it.
		Assert.Equal(0, PrizeManage.prize_get[p.type, p.val]);
		Assert.True(TestWorld.Drawn("label \"Prize Collection\""));
		// The cursor sits at x 120 and y 200 + 72 per type: for type 2 that is y 344.
		Assert.True(TestWorld.Drawn("PopUpManage: texture tex at (120," + (200 + 72 * p.type) + " 64x64)"));
		Assert.True(TestWorld.Drawn("PRIZE_BONUS: texture"));
		Assert.Contains("levelup", AudioSource.played);
		// The main game takes no input while the window is open; a tap anywhere closes it and
		// gives input back.
		Assert.Equal(0, ProjManage.CheckMainGameInput());

		TestWorld.Tap(320, 480);
		Assert.False(TestWorld.Drawn("Prize Collection"));
		Assert.False(TestWorld.Drawn("PopUpManage: texture"));
		Assert.Equal(1, ProjManage.CheckMainGameInput());
	}

	[Fact]
	public void PrizeSetRaisesItsLevelOncePerSetAndStopsAtTheMaximum()
	{
		TestWorld.NewGame();
		Prize_Counter p = TestWorld.Find<Prize_Counter>();
		for (int set = 1; set <= 4; set++)
		{
			// Reset each round so the check below sees only this round's window.
			PrizeCollectWindow.open_flg = false;
			// Value 4 is added twice to show that a duplicate does not complete the set; before
			// value 5 the level is one round behind, capped at 3.
			foreach (int val in new[] { 0, 1, 2, 3, 4, 4 }) { p.val = val; p.AddPrize(); }
			Assert.Equal(Math.Min(set - 1, 3), PrizeManage.CheckPrizeEffectNum(p.type));
			p.val = 5;
			p.AddPrize();
			Assert.Equal(Math.Min(set, 3), PrizeManage.CheckPrizeEffectNum(p.type));
			// The window opens only for a set that raised the level; in round 4 the level is
			// already at 3, so it stays shut.
			Assert.Equal(set <= 3, PrizeCollectWindow.open_flg);
			// Value 5's count is cleared every round, including the round at the maximum.
			Assert.Equal(0, PrizeManage.prize_get[p.type, 5]);
		}
	}

	[Fact]
	public void PrizeLabelsFollowTheirPrizes()
	{
		TestWorld.NewGame();
		Prize_Counter p = TestWorld.Find<Prize_Counter>();
		p.transform.position = new Vector3(1.5f, 1, 2);
		TestWorld.Frames(1);
		Vector3 v = Camera.main.WorldToViewportPoint(p.transform.position);
		Vector3 label = ((WorldTransGUIText)p.GetComponentInChildren(typeof(WorldTransGUIText))).transform.position;
		// The label's transform holds the prize's viewport x and y with z 0, to three decimal
		// places.
		Assert.Equal(0, (label - new Vector3(v.x, v.y, 0)).magnitude, 3);
		// The label is drawn at y (1 - v.y) * 960, flipped into a 960-tall screen measured from
		// the top: for v.y 0.25 that is 720.
		Assert.True(TestWorld.Drawn(p.name + ": label \"Collect one whole category of prizes\nto receive a prize bonus!\" at (0," + (int)((1 - v.y) * 960)));
	}

	[Fact]
	public void BonusBannerAndBonusNumberRiseThenRemoveThemselves()
	{
		TestWorld.Fresh();
		PlayerLoop.LoadScene("TestModel");
		// The NumberTex prefab is taken from the adaptor's list now, because the adaptor removes
		// itself within three frames.
		Transform number = TestWorld.Find<InstantiateAdaptor>().create_list[0];
		TestWorld.Frames(3);
		Assert.Null(TestWorld.Find<InstantiateAdaptor>());

		PopUpManage2.CreatePopUp((int)ePopUp.COIN_BONUS);
		BonusNumber bonus = (BonusNumber)Object.Instantiate(number.GetComponent<BonusNumber>());
		bonus.BonusMedal(5);
		TestWorld.Frames(1);
		Assert.True(TestWorld.Drawn("COIN_BONUS: texture"));
		// Only the start of the y coordinate is matched; a y starting with 6 here and with 5 ten
		// frames later shows the number moving up the screen.
		Assert.True(TestWorld.Drawn("BonusNumber: texture tex at (80,6"));
		Assert.True(TestWorld.Drawn("JackpotNumber: texture"));
		TestWorld.Frames(10);
		Assert.True(TestWorld.Drawn("BonusNumber: texture tex at (80,5"));
		TestWorld.Frames(60);
		// The bonus number and its NumberTex remove themselves 70 frames in, before the banner
		// does.
		Assert.Null(TestWorld.Find<BonusNumber>());
		Assert.Null(TestWorld.Find<NumberTex>());
		Assert.False(TestWorld.Drawn("JackpotNumber"));
		TestWorld.Frames(60);
		Assert.Null(TestWorld.Find<Bonus>());
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void BotOverlayShowsItsStatisticsOnATap()
	{
		TestWorld.NewGame(bot: true);
		BOT.draw_flag = false;
		BOT.GetShootPos();
		// A side pit counts the medals falling in, not the prizes.
		LostMedal pit = TestWorld.Find<LostMedal>();
		// The medal and the prize fall into the same pit; the overlay's LOST = 1 shows that only
		// the medal was counted.
		pit.OnTriggerEnter(TestWorld.Find<Item_Medal>().collider);
		pit.OnTriggerEnter(TestWorld.Find<Prize_Counter>().collider);
		// The first tap opens the overlay and speeds time to 5; the second closes it and restores
		// 1.
		TestWorld.Tap(320, 700);
		Assert.True(TestWorld.Drawn("BOT: label \"START MEDALS = " + BOT.def_mdl_num));
		Assert.True(TestWorld.Drawn("LOST = 1"));
		Assert.Equal(5f, Time.timeScale);
		TestWorld.Tap(320, 700);
		Assert.False(TestWorld.Drawn("START MEDALS"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MusicRequestsFadeOutThenStartTheAskedTrackUnlessMusicIsOff()
	{
		TestWorld.NewGame();
		MedalSound.FeverBGMReq();
		TestWorld.Frames(6);
		// Six frames into the request the old track is partly faded, neither silent nor at full
		// volume.
		Assert.InRange(MedalSound.snd.bgm.volume, 0.01f, 0.99f);
		TestWorld.Frames(8);
		Assert.False(MedalSound.snd.bgm.isPlaying);
		// After fourteen frames the old track has stopped and the fever track plays on a loop;
		// BGMReq below switches back the same way.
		Assert.True(MedalSound.snd.fever_bgm.isPlaying && MedalSound.snd.fever_bgm.loop);
		MedalSound.BGMReq();
		TestWorld.Frames(14);
		Assert.False(MedalSound.snd.fever_bgm.isPlaying);
		Assert.True(MedalSound.snd.bgm.isPlaying);

		// With music off, a fever request keeps the normal track playing at full volume and never
		// starts the fever track.
		ProjManage.bgm_off = 1;
		MedalSound.FeverBGMReq();
		TestWorld.Frames(14);
		Assert.True(MedalSound.snd.bgm.isPlaying);
		Assert.Equal(1f, MedalSound.snd.bgm.volume);
		Assert.False(MedalSound.snd.fever_bgm.isPlaying);
	}

	[Fact]
	public void EffectSpawnersPlaceTheirOwnEffectWhichTimesOut()
	{
		TestWorld.NewGame();
		var pos = new Vector3(1, 2, 3);
		Action<Vector3>[] spawners = { EffectMain.StarEffect, EffectMain.GenericEffect, EffectMain.LineEffect,
			EffectMain.HitShotEffect1, EffectMain.HitShotEffect2, EffectMain.HitShotEffect3, EffectMain.HitWallEffect,
			EffectMain.HashiraEffect, EffectMain.Hashira2Effect, EffectMain.Hashira3Effect, EffectMain.Hashira4Effect };
		foreach (var spawn in spawners) spawn(pos);
		var names = new List<string>();
		// Only timers at the shared position are collected, so effects already on the board are
		// left out.
		foreach (DestroyTimer t in All<DestroyTimer>()) if (t.transform.position == pos) names.Add(t.name);
		// The joined names are compared in order, so both the name each spawner gives and the
		// order of the objects are checked.
		Assert.Equal("stareffect generic line hit_tgt_1 hit_tgt_2 hit_tgt_3 hit_wall hashira hashira2 hashira3 hashira4", string.Join(" ", names));
		Predicate<DestroyTimer> here = t => t.transform.position == pos;
		// All eleven effects are still alive after 28 frames and all are gone after 33.
		TestWorld.Frames(28);
		Assert.Equal(11, Array.FindAll(All<DestroyTimer>(), here).Length);
		TestWorld.Frames(5);
		Assert.Empty(Array.FindAll(All<DestroyTimer>(), here));
	}

	[Fact]
	public void LaserTrailEasesBehindItsGuideAndSnapsToIt()
	{
		TestWorld.NewGame();
		LaserGuid guide = TestWorld.Find<LaserGuid>();
		guide.transform.position = new Vector3(10, 4, 5);
		TestWorld.Frames(1);
		Transform[] points = Named("LaserPoint");
		Assert.Equal(15, points.Length);
		for (int i = 0; i < points.Length; i++)
		{
			// Each point's x is strictly between 0 and the x of the point before it, and the first
			// is below the guide's 10, so the points trail in order, each easing behind the one
			// ahead.
			Assert.InRange(points[i].position.x, 0.01f, i == 0 ? 9.99f : points[i - 1].position.x - 0.01f);
			Assert.Equal(5, points[i].position.z);
		}
		// SetPos snaps every point straight onto the guide.
		guide.SetPos();
		foreach (Transform t in points) Assert.Equal(guide.transform.position, t.position);
	}

	[Fact]
	public void BoardPartsSpinPushDropTheirColliderPinAndCollect()
	{
		TestWorld.NewGame();
		Transform board = TestWorld.Find<RollHashira>().transform;
		float y = board.eulerAngles.y;
		TestWorld.Frames(5);
		// Five frames turn the board 60 degrees, 12 per frame, compared to two decimal places.
		Assert.Equal(60, board.eulerAngles.y - y, 2);

		Item_Medal medal = TestWorld.Find<Item_Medal>();
		// A positive force_x pushes a medal inside the trigger toward positive x.
		board.GetComponent<QuickSand>().force_x = 3;
		board.GetComponent<QuickSand>().OnTriggerStay(medal.collider);
		Assert.True(medal.rigidbody.velocity.x > 0);
		board.GetComponent<OneShotCollider>().OnCollisionEnter(new Collision { collider = medal.collider });
		// One frame after its first hit, the board has no Collider left.
		TestWorld.Frames(1);
		Assert.Null(board.GetComponent<Collider>());

		Transform text = TestWorld.Find<TESTGUIText>().transform;
		text.position = new Vector3(3, 4, 7);
		TestWorld.Frames(1);
		// The text is pinned to viewport centre x and y while its z is kept.
		Assert.Equal(new Vector3(0.5f, 0.5f, 7), text.position);

		for (int i = 0; i < 103; i++) GC.Count();
		TestWorld.Frames(1);
		Assert.Equal(3, GC.cnt);
	}

	[Fact]
	public void TapHereAndShopSparkleShowOnlyWhileTheBoardTakesInput()
	{
		TestWorld.Start("TestModel");
		Assert.False(TestWorld.Drawn("TapHere"));
		Assert.False(TestWorld.Find<TapHere>().GetComponent<MeshRenderer>().enabled);
		// A score of 5 with the board not yet taking input must keep the sparkle off.
		Score.score = 5;
		TestWorld.Frames(1);
		ParticleEmitter sparkle = TestWorld.Find<ShopEffect>().particleEmitter;
		Assert.False(sparkle.emit);

		TestWorld.Tap(320, 300);
		TestWorld.Tap(320, 300);
		// After the two taps the board takes input, so the tap marker is drawn and its mesh shown.
		Assert.True(TestWorld.Drawn("TapHere: texture"));
		Assert.True(TestWorld.Find<TapHere>().GetComponent<MeshRenderer>().enabled);
		Assert.True(sparkle.emit);
		Score.score = 10;
		TestWorld.Frames(1);
		// The sparkle depends on the score as well: at 10 it turns off again.
		Assert.False(sparkle.emit);
	}
}
