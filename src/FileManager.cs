using System;
using UnityEngine;

/// <summary>
/// Loads and saves the game's state in the save file shared with TitleFileManager.
/// Layout (int32 each): flag at 0, version at 4, more_year..more_minute at 12 to 28, coin at 48
/// (the fields the title also uses); then from 52: StateSystem, BattleManage, MedalGetMulti,
/// ProjManage.removeAds, the prize levels and the prize collection.
/// </summary>
[Serializable]
public class FileManager : MonoBehaviour
{
	public int verno = 1;
	public int save_err;
	public JSStream jsStream;
	
	public virtual int CheckLoadErr()
	{
		return save_err;
	}
	
	/// <summary>
	/// save_err is 1 when there is no file, or when no game was saved in it yet (flag 0).
	/// Reads past the end of a short file give 0 (JSStream.StreamLoadInt).
	/// </summary>
	public virtual void Load()
	{
		save_err = 0;
		if( !jsStream.FileExists() )	save_err = 1;
		else {
			jsStream.MedalFileSeekLoadStart();
			
			jsStream.StreamSeekBegin(0);
			StateSystem.save_flg = jsStream.StreamLoadInt();
			
			if( StateSystem.save_flg == 0 )	save_err = 1;
			else {
				jsStream.StreamSeekBegin(12);
				StateSystem.more_year = jsStream.StreamLoadInt();
				StateSystem.more_month = jsStream.StreamLoadInt();
				StateSystem.more_day = jsStream.StreamLoadInt();
				StateSystem.more_hour = jsStream.StreamLoadInt();
				StateSystem.more_minute = jsStream.StreamLoadInt();
				
				jsStream.StreamSeekBegin(48);
				StateSystem.coin = jsStream.StreamLoadInt();
				
				// 52-
				StateSystem.shop_info = jsStream.StreamLoadInt();
				StateSystem.level = jsStream.StreamLoadInt();
				StateSystem.exp = jsStream.StreamLoadInt();
				StateSystem.exp_max = jsStream.StreamLoadInt();
				StateSystem.coin_buy = jsStream.StreamLoadInt();
				StateSystem.coin_max = jsStream.StreamLoadInt();
				StateSystem.level_up_bonus_num = jsStream.StreamLoadInt();
				StateSystem.vacum_on = jsStream.StreamLoadInt();
				StateSystem.vacum_state = jsStream.StreamLoadInt();
				StateSystem.vacum_time = jsStream.StreamLoadInt();
				StateSystem.year = jsStream.StreamLoadInt();
				StateSystem.day_of_year = jsStream.StreamLoadInt();
				StateSystem.hour = jsStream.StreamLoadInt();
				StateSystem.minute = jsStream.StreamLoadInt();
				
				// 108- battle
				BattleManage.EnemyDeadCount = jsStream.StreamLoadInt();
				BattleManage.EnemyType = jsStream.StreamLoadInt();
				BattleManage.EnemyHpMax = jsStream.StreamLoadInt();
				BattleManage.EnemyHp = jsStream.StreamLoadInt();
				BattleManage.EnemyDead = jsStream.StreamLoadInt();
				BattleManage.EnemyLevel = jsStream.StreamLoadInt();
				BattleManage.JackPotCount = jsStream.StreamLoadInt();
				BattleManage.SuperJackPotCount = jsStream.StreamLoadInt();
				BattleManage.OrbNum = jsStream.StreamLoadInt();
				BattleManage.state = jsStream.StreamLoadInt();
				BattleManage.tunami_state = jsStream.StreamLoadInt();
				BattleManage.tunami_cnt = jsStream.StreamLoadInt();
				
				// 156- shop
				MedalGetMulti.state = jsStream.StreamLoadInt();
				ProjManage.removeAds = jsStream.StreamLoadInt();
				
				// 164- prize levels, 192- prize collection
				for( int i = 0; i < PrizeManage.prize_type_max; i++ ) {
					PrizeManage.prize_level[i] = jsStream.StreamLoadInt();
				}
				for( int i = 0; i < PrizeManage.prize_type_max; i++ ) {
					for( int j = 0; j < PrizeManage.prize_item_max; j++ ) {
						PrizeManage.prize_get[i, j] = jsStream.StreamLoadInt();
					}
				}
			}
			
			jsStream.FileStreamEnd();
		}
	}
	
	/// <summary>
	/// Writes every field in place (offsets 8 and 32 to 44 are left as they are) and marks the
	/// file as a saved game with flag 1.
	/// </summary>
	public virtual void Save()
	{
		jsStream.MedalFileSeekSaveStart();
		
		jsStream.StreamSeekBegin(0);
		jsStream.StreamSaveInt(1);
		jsStream.StreamSaveInt(verno);
		
		jsStream.StreamSeekBegin(12);
		jsStream.StreamSaveInt(StateSystem.more_year);
		jsStream.StreamSaveInt(StateSystem.more_month);
		jsStream.StreamSaveInt(StateSystem.more_day);
		jsStream.StreamSaveInt(StateSystem.more_hour);
		jsStream.StreamSaveInt(StateSystem.more_minute);
		
		jsStream.StreamSeekBegin(48);
		jsStream.StreamSaveInt(StateSystem.coin);
		
		// 52-
		jsStream.StreamSaveInt(StateSystem.shop_info);
		jsStream.StreamSaveInt(StateSystem.level);
		jsStream.StreamSaveInt(StateSystem.exp);
		jsStream.StreamSaveInt(StateSystem.exp_max);
		jsStream.StreamSaveInt(StateSystem.coin_buy);
		jsStream.StreamSaveInt(StateSystem.coin_max);
		jsStream.StreamSaveInt(StateSystem.level_up_bonus_num);
		jsStream.StreamSaveInt(StateSystem.vacum_on);
		jsStream.StreamSaveInt(StateSystem.vacum_state);
		jsStream.StreamSaveInt(StateSystem.vacum_time);
		jsStream.StreamSaveInt(StateSystem.year);
		jsStream.StreamSaveInt(StateSystem.day_of_year);
		jsStream.StreamSaveInt(StateSystem.hour);
		jsStream.StreamSaveInt(StateSystem.minute);
		
		// 108- battle
		jsStream.StreamSaveInt(BattleManage.EnemyDeadCount);
		jsStream.StreamSaveInt(BattleManage.EnemyType);
		jsStream.StreamSaveInt(BattleManage.EnemyHpMax);
		jsStream.StreamSaveInt(BattleManage.EnemyHp);
		jsStream.StreamSaveInt(BattleManage.EnemyDead);
		jsStream.StreamSaveInt(BattleManage.EnemyLevel);
		jsStream.StreamSaveInt(BattleManage.JackPotCount);
		jsStream.StreamSaveInt(BattleManage.SuperJackPotCount);
		jsStream.StreamSaveInt(BattleManage.OrbNum);
		jsStream.StreamSaveInt(BattleManage.state);
		jsStream.StreamSaveInt(BattleManage.tunami_state);
		jsStream.StreamSaveInt(BattleManage.tunami_cnt);
		
		// 156- shop
		jsStream.StreamSaveInt(MedalGetMulti.state);
		jsStream.StreamSaveInt(ProjManage.removeAds);
		
		// 164- prize levels, 192- prize collection
		for( int i = 0; i < PrizeManage.prize_type_max; i++ ) {
			jsStream.StreamSaveInt(PrizeManage.prize_level[i]);
		}
		for( int i = 0; i < PrizeManage.prize_type_max; i++ ) {
			for( int j = 0; j < PrizeManage.prize_item_max; j++ ) {
				jsStream.StreamSaveInt(PrizeManage.prize_get[i, j]);
			}
		}
		
		jsStream.FileStreamEnd();
	}
}
