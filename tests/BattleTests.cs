/*
 * Plays whole battles in the running scene by stepping frames with TestWorld, then checks
 * BattleManage's state number, HP and counters, the sounds in AudioSource.played and the lines
 * GUI.drawn holds from the last repaint. Each test starts with TestWorld.NewGame(), then either
 * waits a fixed number of frames or calls RunTo to reach a state. As the tests trace it, a battle
 * runs from state 1 with a god standing, to 2 once it falls, through 3 to 7 for the jackpot,
 * pop-ups and waves, and back to 1 with the next god.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The battle against the gods, driven in the running game scene.</summary>
public class BattleTests
{

	/// <summary>
	/// Steps one frame at a time until BattleManage.state equals state, and fails if max frames
	/// pass first; a state already reached costs no frame.
	/// </summary>
	static void RunTo(int state, int max = 2000)
	{
		for (int i = 0; i < max && BattleManage.state != state; i++) TestWorld.Frames(1);
		Assert.Equal(state, BattleManage.state);
	}

	/// <summary>
	/// Makes n Damage calls, the last for 100000 so the god falls; the jackpot tests count each
	/// call as a hit, so Hits(1234) pays 1234 / 5 = 246.
	/// </summary>
	static void Hits(int n)
	{
		for (int i = 1; i < n; i++) BattleManage.Damage(0);
		BattleManage.Damage(100000);
	}

	/// <summary>
	/// Finds only a non-public field declared on the object's runtime type, not a private field of
	/// a base class; a missing name makes GetField return null, so this throws
	/// NullReferenceException.
	/// </summary>
	static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	/// <summary>
	/// The sound log is static and is never cleared between frames, so tests clear it before they
	/// count how often a sound played.
	/// </summary>
	static bool Played(string sound) { return AudioSource.played.Contains(sound); }
	static int PopUp() { return Field<int>(BattlePopup.myObj, "kind"); }
	static BattleEnemy God() { return TestWorld.Find<BattleEnemy>(); }

	[Fact]
	public void AGodFadesInFallsAndTheNextComesAfterTheFever()
	{
		TestWorld.NewGame();
		// Before any frame runs, the call sound has not played and the god is not fully opaque;
		// both change within 15 frames.
		Assert.False(Played("btl_battle_call"));
		Assert.True(Field<Color>(God(), "tex_col").a < 1);
		TestWorld.Frames(15);
		Assert.True(Played("btl_battle_call"));
		Assert.True(TestWorld.Drawn("BattleManage: texture battle_tex at (64,112 512x32)"));

		BattleManage.Damage(1);
		Assert.Equal(215, BattleManage.EnemyHp);
		Hits(10);
		RunTo(2);
		Assert.Null(God());
		Assert.True(Played("btl_youwin_call"));
		RunTo(4);
		// The jackpot pays hits / 5 and the god slayer pop-up shows.
		Assert.Equal(11 / 5, CoinShower.Instance.medal_ratemax);
		Assert.Equal(3, PopUp());
		// Cleared here so that the count below sees only the wave sounds played between states 4
		// and 6.
		AudioSource.played.Clear();
		RunTo(6);
		Assert.Single(AudioSource.played.FindAll(s => s == "tunami_1"));
		Assert.Equal(5, PopUp());
		RunTo(7);
		// The one wave ended once: counted once, and no later end notice reopened the count.
		Assert.Equal(1, BattleManage.tunami_cnt);
		Assert.Equal(3, BattleManage.tunami_state);
		RunTo(1);
		Assert.True(Played("btl_god_revival"));
		Assert.Equal(1, BattleManage.EnemyType);
		Assert.Equal(360, God().GetHpMax());
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// Lands one hit, waits 12 frames for that hit's own flash to pass, then returns the highest
	/// red of tex_col over the next 30 frames.
	/// </summary>
	static float MostRed(BattleEnemy god, int hit)
	{
		BattleManage.Damage(hit);
		TestWorld.Frames(12);
		float red = 0;
		for (int i = 0; i < 30; i++) { TestWorld.Frames(1); red = Math.Max(red, Field<Color>(god, "tex_col").r); }
		return red;
	}

	[Fact]
	public void HitsChangeTheFrameAt70And20PercentAndFlashBelow3()
	{
		TestWorld.NewGame();
		TestWorld.Frames(15);
		BattleEnemy god = God();
		// 216 HP: the frames change at 147 and 42, the flash starts at 6.
		Assert.Equal(0, BattleManage.CheckEnemyDamage(68));
		Assert.Equal(1, BattleManage.CheckEnemyDamage(69));
		Assert.Equal(2, BattleManage.CheckEnemyDamage(174));
		Assert.Equal(3, BattleManage.CheckEnemyDamage(216));
		Assert.Equal(0f, Field<float>(god, "uv_x"));
		BattleManage.Damage(69);
		TestWorld.Frames(1);
		Assert.Equal(0.25f, Field<float>(god, "uv_x"));
		BattleManage.Damage(105);
		TestWorld.Frames(1);
		Assert.Equal(0.5f, Field<float>(god, "uv_x"));

		// After each hit's own flash, only the last 3% keeps flashing red.
		Assert.True(MostRed(god, 35) == 0.5f);
		Assert.True(MostRed(god, 1) > 0.6f);
	}

	[Fact]
	public void ABeatenGodShakesFadesAndLeavesAndLaterHitsCountNothing()
	{
		TestWorld.NewGame();
		TestWorld.Frames(15);
		BattleManage.Damage(216);
		TestWorld.Frames(2);
		Assert.True(Played("btl_hades_end") && Played("btl_god_end"));
		var xs = new System.Collections.Generic.HashSet<string>();
		// Records the god's drawn line each frame; more than one distinct text means its drawn
		// position moved while it shook.
		for (int i = 0; i < 30; i++) { TestWorld.Frames(1); xs.Add(GUI.drawn.Find(d => d.StartsWith("Enemy:"))); }
		Assert.True(xs.Count > 1);
		Assert.True(Field<Color>(God(), "tex_col").a >= 1);
		TestWorld.Frames(30);
		Assert.True(Field<Color>(God(), "tex_col").a < 1);
		RunTo(2, 30);
		Assert.Null(God());
		Assert.Equal(1, BattleManage.EnemyDeadCount);

		// A hit on a fallen god changes neither count, and both stay at 1 from the single killing
		// hit.
		BattleManage.Damage(5);
		Assert.Equal(1, BattleManage.JackPotCount);
		Assert.Equal(1, BattleManage.SuperJackPotCount);
		Assert.Equal(0, BattleManage.CheckEnemyDamage(5));
		Assert.Equal(1, BattleManage.CheckDead());
	}

	[Theory]
	[InlineData(1234, 246)]
	[InlineData(2000, 300)]
	public void TheJackpotPaysAFifthOfTheHitsUpTo300(int hits, int paid)
	{
		TestWorld.NewGame();
		Hits(hits);
		RunTo(4);
		Assert.Equal(paid, CoinShower.Instance.medal_ratemax);
		Assert.Equal(1, CoinShower.Instance.jackpot_flg);
		Assert.Equal(0, BattleManage.JackPotCount);
	}

	[Fact]
	public void TheLastGodHasThreeWavesDropsAnOrbAndRaisesTheLevel()
	{
		TestWorld.NewGame();
		BattleManage.EnemyType = 4;
		Hits(5);
		RunTo(4);
		AudioSource.played.Clear();
		RunTo(6);
		Assert.Equal(3, AudioSource.played.FindAll(s => s == "tunami_1").Count);
		// A Rigidbody takes its GameObject's name, so this finds an active object called Orb that
		// has a Rigidbody.
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)), o => o.name == "Orb");
		RunTo(1);
		// After the last god, the type wraps to 0 and EnemyLevel rises to 2, where the first god's
		// HP max becomes 302.
		Assert.Equal(0, BattleManage.EnemyType);
		Assert.Equal(2, BattleManage.EnemyLevel);
		Assert.Equal(302, God().GetHpMax());
		// Type 5 has the last god's sprite and HP.
		God().SetType(5, 2);
		Assert.Equal(1108, God().GetHpMax());
	}

	[Fact]
	public void ThreeOrbsWithTheLastGodGiveTheSuperJackpot()
	{
		TestWorld.NewGame();
		BattleManage.EnemyType = 4;
		for (int i = 0; i < 3; i++) BattleManage.OrbCount();
		Hits(1000);
		RunTo(4);
		// 1000 hits pay 1000 / 5 = 200, the same fifth as the normal jackpot, but the cap is 2000
		// instead of 300, so 12000 hits, which would give 2400, pay 2000.
		Assert.Equal(200, CoinShower.Instance.medal_ratemax);
		Assert.Equal(2, CoinShower.Instance.jackpot_flg);
		Assert.Equal(2, PopUp());
		Assert.Equal(0, BattleManage.SuperJackPotCount);
		RunTo(6);
		Assert.Equal(4, PopUp());
		Assert.Equal(0, BattleManage.OrbNum);

		// At most 2000.
		TestWorld.NewGame();
		BattleManage.EnemyType = 4;
		BattleManage.OrbNum = 3;
		Hits(12000);
		RunTo(4);
		Assert.Equal(2000, CoinShower.Instance.medal_ratemax);
	}

	// Saves the game in a battle state, launches it again and closes the welcome screen.
	static void Resume(int state)
	{
		TestWorld.NewGame();
		// These values are set after NewGame so that the pause broadcast below saves them rather
		// than the fresh game's.
		BattleManage.state = state;
		BattleManage.EnemyType = 2;
		BattleManage.EnemyHp = 100;
		BattleManage.EnemyHpMax = 500;
		BattleManage.tunami_state = 1;
		PlayerLoop.Broadcast("OnApplicationPause", true);
		// Cleared between pause and relaunch, so that only sounds from the resumed game count.
		AudioSource.played.Clear();
		TestWorld.Relaunch("TestModel", 1);
		TestWorld.Tap(320, 480);
	}

	[Fact]
	public void ASaveInEachBattleStateResumesAsStartSays()
	{
		// Waiting on a god: the god comes back with its type and HP.
		Resume(1);
		Assert.Equal(1, BattleManage.state);
		Assert.Equal(100, God().GetHp());
		Assert.Equal(500, God().GetHpMax());
		Assert.Equal(2, Field<int>(God(), "enemy_type"));

		Resume(2);
		Assert.True(Played("btl_youwin_call"));
		RunTo(3, 70);

		// In the fever the running wave counts as ended; the second of god 3's waves follows.
		Resume(4);
		Assert.Equal(1, TestWorld.Find<BattleBack>().fever_flg);
		// State 4 is not replayed: the resume goes straight to 5, and the saved running wave is
		// already counted in tunami_cnt.
		Assert.Equal(5, BattleManage.state);
		Assert.Equal(1, BattleManage.tunami_cnt);
		RunTo(6, 400);
		Assert.Single(AudioSource.played.FindAll(s => s == "tunami_1"));
		Assert.True(Played("fever_bgm"));

		Resume(7);
		RunTo(8, 200);

		// An unknown state brings the next god.
		Resume(12);
		Assert.Equal(1, BattleManage.state);
		Assert.Equal(3, BattleManage.EnemyType);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Theory]
	[InlineData(1, "btl_soldier_attack", 1)]
	[InlineData(2, "btl_knight_attack", 2)]
	[InlineData(3, "btl_bishop_attack", 4)]
	[InlineData(4, "btl_brave_attack", 216)]
	public void EachUnitGoesToTheLineStrikesAndFliesOff(int type, string sound, int damage)
	{
		TestWorld.NewGame();
		TestWorld.Frames(15);
		BattlePeople unit = PeopleManage.Entry(type);
		float x = 0;
		// Steps until the unit's strike changes the HP, checking each frame that units are drawn
		// and keeping the furthest x the unit reached.
		for (int i = 0; i < 300 && BattleManage.EnemyHp == 216; i++)
		{
			TestWorld.Frames(1);
			Assert.True(TestWorld.Drawn("People: texture battle_tex"));
			x = Math.Max(x, unit.GetXPos());
		}
		Assert.True(x >= BattleManage.GetAtkArea() - 1);
		Assert.True(Played(sound));
		Assert.Equal(216 - damage, BattleManage.EnemyHp);
		// A destroyed unit tests false through Object's bool conversion, which ends the wait.
		for (int i = 0; i < 300 && unit; i++) TestWorld.Frames(1);
		Assert.Null(TestWorld.Find<BattlePeople>());
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void AUnitsStrikeSoundsTheCrossedThresholdOrTheKill()
	{
		TestWorld.NewGame();
		TestWorld.Frames(15);
		BattleManage.Damage(68);
		PeopleManage.Entry(1);
		// Unit type 1 deals 1, taking HP from 148 to 147, the first frame change, so its strike
		// sounds critical.
		TestWorld.Frames(160);
		Assert.True(Played("btl_attack_critical"));
		Assert.Equal(147, BattleManage.EnemyHp);
		// 146 more damage leaves 1 HP, so the next unit's single point kills the god and sounds
		// attack_end.
		BattleManage.Damage(146);
		PeopleManage.Entry(1);
		TestWorld.Frames(160);
		Assert.True(Played("btl_attack_end"));
		Assert.Equal(1, BattleManage.CheckDead());
	}

	[Fact]
	public void UnitsStopWhenTheGodFallsAndTheFeverRemovesThemAll()
	{
		TestWorld.NewGame();
		TestWorld.Frames(15);
		BattlePeople[] units = { PeopleManage.Entry(1), PeopleManage.Entry(2), PeopleManage.Entry(3) };
		TestWorld.Frames(10);
		BattleManage.Damage(216);
		TestWorld.Frames(1);
		float x = units[0].GetXPos();
		RunTo(3);
		Assert.Equal(x, units[0].GetXPos());
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType(typeof(BattlePeople)).Length);
		RunTo(4);
		TestWorld.Frames(2);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(BattlePeople)));
	}

	[Fact]
	public void TheWinnerPopUpEndsAfterItsTime()
	{
		TestWorld.NewGame();
		TestWorld.Frames(15);
		BattlePopup.Winner();
		Assert.Equal(0, BattlePopup.CheckEnd_Winner());
		// The pop-up is still open after 55 frames and has ended by 61.
		TestWorld.Frames(55);
		Assert.Equal(0, BattlePopup.CheckEnd_Winner());
		Assert.True(TestWorld.Drawn("BattleManage: texture battle_tex at (64,112 512x32)"));
		TestWorld.Frames(6);
		Assert.Equal(1, BattlePopup.CheckEnd_Winner());
		Assert.False(TestWorld.Drawn("BattleManage: texture battle_tex at (64,112 512x32)"));
		// A new Winner starts over.
		BattlePopup.Winner();
		Assert.Equal(0, BattlePopup.CheckEnd_Winner());
	}
}
