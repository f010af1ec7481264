/*
 * Checks the medal loop by tapping, holding presses and calling the getter, pit and mover trigger
 * and collision handlers directly. Shots turns any action into the list of medals it created, by
 * comparing the medal sets before and after. BoardX gives the expected launch x for a screen
 * point, and Fall steps one frame after a handler so that its destroys and effects have landed
 * before the asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The medal loop in the game scene: the launcher, the getter at the front and the side pits. The
/// engine's physics, absent from the stand-in, would carry medals and prizes to the getter and the
/// pits; these tests send the trigger and collision messages it would send.
/// </summary>
public class MedalLoopTests
{
	// The medals made while act runs.
	static List<Item_Medal> Shots(Action act)
	{
		var before = TestWorld.Medals();
		act();
		// Except compares by reference, so medals that were already on the board are left out.
		return TestWorld.Medals().Except(before).ToList();
	}

	// The board x that a screen point (from the bottom left) stands over, 15 units along its ray.
	static float BoardX(float x, float y)
	{
		Ray r = Camera.main.ScreenPointToRay(new Vector3(x, y, 0));
		// ScreenPointToRay takes y from the bottom. A tap given from the top at y 600 on the
		// 960-tall screen therefore maps to BoardX(x, 360), as the launch check below uses.
		return (r.origin + r.direction * 15).x;
	}

	// What the physics does when something falls into the getter or a pit.
	static void Fall(Action<Collider> into, Component what)
	{
		into(what.collider);
		// Unity destroys objects at the end of the frame, and a destroyed object then converts to
		// false, which is what Assert.False(pawn) and similar checks rely on.
		TestWorld.Frames(1);
	}

	static int Played(string sound) { return AudioSource.played.Count(s => s == sound); }

	[Fact]
	public void BoardTapShootsAMedalOnItsSideForACoinButNotOnTheButtonsOrWithoutCoins()
	{
		TestWorld.NewGame();
		int coins = Score.GetTotalScore();
		Item_Medal left = Assert.Single(Shots(() => TestWorld.Tap(100, 600)));
		Item_Medal right = Assert.Single(Shots(() => TestWorld.Tap(540, 600)));
		Assert.Equal(coins - 2, Score.GetTotalScore());
		Assert.Equal(2, Score.GetUseMedalNum());
		Assert.Equal(2, Played("coin_shoot"));
		// The medal launches at height 10, at the back at z 13, above the tap's board x.
		Assert.Equal(new Vector3(BoardX(100, 360), 10, 13), left.transform.position);
		Assert.True(left.transform.position.x < -1 && right.transform.position.x > 1);
		Assert.Equal(1, left.type);

		// A tap on the vacuum button turns the vacuum on instead of shooting.
		Assert.Empty(Shots(() => TestWorld.Tap(66, 172)));
		Assert.Equal(1, VacumBtn.CheckOn());

		Score.score = 0; Score.score_buy = 0;
		Assert.Empty(Shots(() => TestWorld.Tap(320, 600)));
		// With no coins a tap plays the no-shoot sound and leaves the used count at 2.
		Assert.Equal(1, Played("medal_noshoot"));
		Assert.Equal(0, Score.GetTotalScore());
		Assert.Equal(2, Score.GetUseMedalNum());

		Score.score = 5;
		// A tap on the store corner opens the store without spending.
		Assert.Empty(Shots(() => TestWorld.Tap(560, 70, 15)));
		Assert.NotNull(TestWorld.Find<StoreWindow>());
		Assert.Equal(5, Score.score);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void HeldPressRepeatsTheShotEveryTenthOfASecondOnlyDuringRapidFire()
	{
		TestWorld.NewGame();
		Input.Press(320, 600);
		// Without rapid fire a held press shoots once.
		Assert.Single(Shots(() => TestWorld.Frames(30)));
		Input.Release();
		TestWorld.Frames(2);

		ShootMedal.RapidFire();
		Input.Press(320, 600);
		// With rapid fire, 30 frames give a shot every tenth of a second, 10 or 11 depending on
		// whether the first comes at the press.
		Assert.InRange(Shots(() => TestWorld.Frames(30)).Count, 10, 11);
		Input.Release();
		Assert.Empty(Shots(() => TestWorld.Frames(30)));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void BotShootsAtTheRightmostHeldPrizeElseCyclesItsShotPointsAndHoldsWhenOutOfCoins()
	{
		TestWorld.NewGame(bot: true);
		Prize_Counter p = TestWorld.Find<Prize_Counter>();
		p.transform.position = new Vector3(1, 1, 2);
		Object.Instantiate(p, new Vector3(4, 1, 2), Quaternion.identity);
		Object.Instantiate(p, new Vector3(2, 1, 2), Quaternion.identity);
		Vector3 v = Camera.main.WorldToViewportPoint(new Vector3(2, 1, 2));
		Item_Medal shot = Assert.Single(Shots(() => TestWorld.Frames(15)));
		// The expected x comes from the screen point over the prize at x 2, with the viewport
		// scaled to 640 by 960.
		Assert.Equal(BoardX(v.x * 640, v.y * 960), shot.transform.position.x, 3);

		// A prize held far left makes it wait; none held, it fires at its points in turn, 0.5 s apart.
		foreach (PrizeMover m in Object.FindObjectsOfType(typeof(PrizeMover))) m.transform.position = new Vector3(-4, 1, 2);
		// With every prize moved to x -4 the bot holds its fire.
		Assert.Empty(Shots(() => TestWorld.Frames(30)));
		foreach (PrizeMover m in Object.FindObjectsOfType(typeof(PrizeMover))) m.rigidbody.isKinematic = false;
		var xs = new List<float>();
		for (int i = 0; i < 5; i++) xs.AddRange(Shots(() => TestWorld.Frames(15)).Select(m => m.transform.position.x));
		// Once no prize is held, it fires at screen x 256, 288, 320 and 352, 32 apart, one every
		// 15 frames, then starts again at 256.
		Assert.Equal(new[] { 256f, 288, 320, 352, 256 }.Select(x => BoardX(x, 576)), xs);

		// Its last coin spent, it holds its fire until it has 20 again.
		Score.score = 1; Score.score_buy = 0;
		Assert.Single(Shots(() => TestWorld.Frames(15)));
		// With no coins left it holds its fire, and it fires again once score reaches 20.
		Assert.Empty(Shots(() => TestWorld.Frames(60)));
		Score.score = 20;
		Assert.Single(Shots(() => TestWorld.Frames(15)));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void MedalAtTheGetterPaysTheBoughtMultiplierAndSendsTheUnitOfItsKindAgainstTheGod()
	{
		TestWorld.NewGame();
		TestWorld.Frames(15);
		GetMedal getter = TestWorld.Find<GetMedal>();
		Item_Medal pawn = Shots(() => TestWorld.Tap(320, 600))[0];
		int coins = Score.score;
		Fall(getter.OnTriggerEnter, pawn);
		// A pawn pays 1 with no popup and sends out a unit of type 1.
		Assert.Equal(coins + 1, Score.score);
		Assert.Equal(1, Played("coin_get"));
		Assert.Null(TestWorld.Find<PopUp_FastImpact>());
		Assert.False(pawn);
		Assert.Equal(1, TestWorld.Find<BattlePeople>().GetPeopleType());

		MedalGetMulti.SetCoinGet(2);
		Item_Medal knight = (Item_Medal)Object.Instantiate(StageManage.myObj.coinshower_pre.medal_knight);
		knight.gameObject.SetActive(true);
		Fall(getter.OnTriggerEnter, knight);
		// With the multiplier at 2 the knight pays 2, so the total is coins + 3, and a popup of 2
		// appears.
		Assert.Equal(coins + 3, Score.score);
		Assert.Equal(1, Played("medal_knight_get"));
		Assert.Contains(2, ((PopUp_FastImpact[])Object.FindObjectsOfType(typeof(PopUp_FastImpact))).Select(u => u.num));
		var units = ((BattlePeople[])Object.FindObjectsOfType(typeof(BattlePeople))).Select(u => u.GetPeopleType());
		Assert.Equal(new[] { 1, 2 }, units.OrderBy(t => t));

		TestWorld.Frames(200);
		// After 200 frames EnemyHp ends 3 below 216, written as one and two off, the same values
		// as the two units' types.
		Assert.Equal(216 - 1 - 2, BattleManage.EnemyHp);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void HeldPrizeIsLetGoByAMedalAndCountsForItsSetAtTheGetterOnlyOnceLoose()
	{
		TestWorld.NewGame();
		GetMedal getter = TestWorld.Find<GetMedal>();
		Prize_Counter held = TestWorld.Find<Prize_Counter>();
		Prize_Counter other = (Prize_Counter)Object.Instantiate(held, new Vector3(0, 0, -6), Quaternion.identity);
		Item_Medal medal = Shots(() => TestWorld.Tap(320, 600))[0];
		held.transform.position = new Vector3(0, 0, -6);
		PrizeMover mover = held.GetComponent<PrizeMover>();

		// Another prize's knock does not free it; a medal's does, once.
		mover.OnCollisionEnter(new Collision { collider = other.collider });
		// A knock from another prize leaves the held prize kinematic.
		Assert.True(held.rigidbody.isKinematic);
		Fall(getter.OnTriggerEnter, other);
		// The other prize falling in does not change the held prize's count.
		Assert.Equal(0, PrizeManage.prize_get[held.type, held.val]);
		Assert.False(other);

		mover.OnCollisionEnter(new Collision { collider = medal.collider });
		mover.OnCollisionEnter(new Collision { collider = medal.collider });
		Assert.False(held.rigidbody.isKinematic);
		// Two medal hits free the prize but play the hit sound only once.
		Assert.Equal(1, Played("coin_prizehit"));
		Fall(getter.OnTriggerEnter, held);
		Assert.Equal(1, PrizeManage.prize_get[held.type, held.val]);
		// The second prize_get comes from the held prize, the first from the other prize.
		Assert.Equal(2, Played("prize_get"));
		Assert.False(held);
		TestWorld.Frames(30);
		Assert.Equal(1, Exp.GetExp());
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void SidePitCountsALostMedalAndSendsAPrizeOverTheSide()
	{
		TestWorld.NewGame();
		LostMedal pit = TestWorld.Find<LostMedal>();
		Item_Medal medal = Shots(() => TestWorld.Tap(320, 600))[0];
		Prize_Counter prize = TestWorld.Find<Prize_Counter>();
		Fall(pit.OnTriggerEnter, medal);
		Assert.Equal(1, LostMedal.GetLostMedalNum());
		Assert.Equal(1, Played("coin_lost"));
		Fall(pit.OnTriggerEnter, prize);
		// A prize over the side leaves the lost count at 1 but shows the fall-off popup.
		Assert.Equal(1, LostMedal.GetLostMedalNum());
		Assert.True(TestWorld.Drawn("FALL_OFF: texture"));
		Assert.False(medal);
		Assert.False(prize);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void OrbAtTheGetterCountsTowardTheSuperJackpot()
	{
		TestWorld.NewGame();
		BattleManage.myObj.OrbMake();
		// The orb is found by its "Orb" tag.
		Transform orb = Array.Find((Transform[])Object.FindObjectsOfType(typeof(Transform)), t => t.tag == "Orb");
		Fall(TestWorld.Find<GetMedal>().OnTriggerEnter, orb);
		Assert.Equal(1, BattleManage.OrbNum);
		Assert.Equal(1, Played("orb_get"));
		Assert.False(orb);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void WavePushesTheMedalsBehindItsFrontTowardTheGetter()
	{
		TestWorld.NewGame();
		Item_Medal back = Shots(() => TestWorld.Tap(320, 600))[0];
		Item_Medal front = (Item_Medal)Object.Instantiate(back, new Vector3(0, 0, -10), Quaternion.identity);
		StageManage.TunamiPlay();
		TestWorld.Frames(30);
		// Thirty frames in the sweep has not started, so the medal is still.
		Assert.Equal(Vector3.zero, back.rigidbody.velocity);
		TestWorld.Frames(40);
		Assert.True(back.rigidbody.velocity.z < 0);
		Assert.Equal(0, back.rigidbody.velocity.x);
		// The medal at z -10 is ahead of the wave's front and is not pushed, which matches
		// TunamiColli giving 0 at -10.
		Assert.Equal(Vector3.zero, front.rigidbody.velocity);
		Assert.Empty(PlayerLoop.Errors);
	}
}
