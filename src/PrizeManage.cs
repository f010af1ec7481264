using UnityEngine;
using System;

/// <summary>
/// Prizes collected by category (ePrize), six items each. A full set raises that category's
/// effect level up to prize_level_max and the set starts over. Saved by FileManager.
/// Effects: Bracelet = gifts per level-up bonus, Armor = side-lost prizes count,
/// Shield = wall time, Sword = extra shower medals, Boots = coin recovery speed
/// (in game here, in the background in StateSystem). Helmet and Hammer have no reader.
/// </summary>
[Serializable]
public class PrizeManage : MonoBehaviour {
	[NonSerialized]
	public static int prize_type_max = 7;
	[NonSerialized]
	public static int prize_item_max = 6;
	[NonSerialized]
	public static int prize_level_max = 3;
	
	// 取得済みプライズ (1:取得)
	[NonSerialized]
	public static int[,] prize_get = new int[prize_type_max, prize_item_max];
	// カテゴリごとの効果レベル
	[NonSerialized]
	public static int[] prize_level = new int[prize_type_max];
	
	public static void AddPrizeOnly ( int type, int no ) {
		prize_get[type, no] = 1;
	}
	
	/// <summary>
	/// Records the item; a set completed by it raises the level.
	/// </summary>
	public static void AddPrize ( int type, int no ) {
		AddPrizeOnly( type, no );
		SetPrizeEffect( type );
	}
	
	public static bool CheckSetComplete ( int type ) {
		for ( int i = 0; i < prize_item_max; i++ ) {
			if ( prize_get[type, i] == 0 ) return false;
		}
		return true;
	}
	
	/// <summary>
	/// Only a complete set counts: the level rises (up to the max) and the set starts over.
	/// </summary>
	public static void SetPrizeEffect ( int type ) {
		if ( !CheckSetComplete( type ) ) return;
		
		if ( prize_level[type] < prize_level_max ) {
			prize_level[type]++;
		}
		for ( int i = 0; i < prize_item_max; i++ ) {
			prize_get[type, i] = 0;
		}
	}
	
	public static void SetPrizeEffect_Helmet ()		{ SetPrizeEffect( (int)ePrize.Helmet ); }
	public static void SetPrizeEffect_Bracelet ()	{ SetPrizeEffect( (int)ePrize.Bracelet ); }
	public static void SetPrizeEffect_Armor ()		{ SetPrizeEffect( (int)ePrize.Armor ); }
	public static void SetPrizeEffect_Shield ()		{ SetPrizeEffect( (int)ePrize.Shield ); }
	public static void SetPrizeEffect_Sword ()		{ SetPrizeEffect( (int)ePrize.Sword ); }
	public static void SetPrizeEffect_Hammer ()		{ SetPrizeEffect( (int)ePrize.Hammer ); }
	public static void SetPrizeEffect_Boots ()		{ SetPrizeEffect( (int)ePrize.Boots ); }
	
	public static int CheckPrizeEffectNum ( int type ) {
		return prize_level[type];
	}
	
	public static int GetPrizeLevelMax () {
		return prize_level_max;
	}
	
	/// <summary>
	/// Seconds per recovered coin, the same rate as StateSystem.BackGroundRegen:
	/// 8 minutes, 5 minutes with Boots, 3 minutes at the max level.
	/// </summary>
	public static int GetMedalRecoveryTime () {
		int lv = prize_level[(int)ePrize.Boots];
		if ( lv >= prize_level_max )	return 3 * 60;
		else if ( lv > 0 )				return 5 * 60;
		return 8 * 60;
	}
	
	// レベルアップボーナスのギフト数 (1 + Bracelet)
	public static int GetCreateGiftNum () {
		return 1 + prize_level[(int)ePrize.Bracelet];
	}
	
	// 壁の時間単位 (1 + Shield)
	public static int GetWallTime () {
		return 1 + prize_level[(int)ePrize.Shield];
	}
	
	// シャワーの追加メダル (Sword)
	public static int GetMedalBonus () {
		return prize_level[(int)ePrize.Sword];
	}
	
	// 横に落ちたプライズも有効 (Armor)
	public static int GetSideOK () {
		return prize_level[(int)ePrize.Armor];
	}
}
