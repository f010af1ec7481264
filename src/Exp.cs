/*
 * Tracks experience and level in static fields that StateSystem fills and saves, animating a shown
 * value exp_now toward a target exp_next by exp_vec each frame. ExpCount adds gains to the target,
 * or to a pool while pooling is on, and Update releases the pool once BattleManage reports no
 * fever time. When the shown value reaches exp_max, CountExp carries the remainder over and calls
 * LevelUp. After a one-second wait, Update grants one bonus per level gained, cycling through five
 * bonus kinds and moving the bonus icons along.
 */
using UnityEngine;
using System;

[Serializable]
public class Exp : MonoBehaviour {
	[NonSerialized]
	public static int exp;
	
	[NonSerialized]
	public static float exp_now;
	
	[NonSerialized]
	public static float exp_next;
	
	[NonSerialized]
	public static float exp_countmax;
	
	[NonSerialized]
	public static float exp_vec;
	
	[NonSerialized]
	public static float exp_pool;
	
	[NonSerialized]
	public static int exp_poolflg;
	
	private int bonus_max;
	
	[NonSerialized]
	public static int exp_max = (10);
	
	[NonSerialized]
	public static int level;
	
	[NonSerialized]
	public static int exp_bonus_num;
	
	private GUIStyle expStyle;
	
	private int level_max;
	private Texture tex;
	
	private float bonus_wait;
	/// <summary>
	/// Counts down from bonus_wait (one second of Time.deltaTime) after each LevelUp; bonuses are
	/// granted when it crosses zero.
	/// </summary>
	private float bonus_wait_cnt;
	
	public LevelUpBonusIcon[] icon;
	/// <summary>
	/// Counts levels whose bonus has been granted: Start sets it to level, and Update grants one
	/// bonus for each level above it.
	/// </summary>
	private int icon_idx;
	private LevelUpBonusIcon[] icon_obj;

	public Exp () {
		bonus_max = 5;
		level_max = 9999;
		bonus_wait = 1.0f;
	}

	public virtual void Awake () {
		// StateSystem's Awake has loaded exp; the bar goes on from it.
		exp_now = exp;
		exp_next = exp;
		exp_countmax = 0;
		exp_vec = 0;
		exp_pool = 0;
		exp_poolflg = 0;
	}
	
	public virtual void Start () {
		tex = CommonObject.GetTexture();
		expStyle = CommonObject.GetGUIStyle();
		
		icon_obj = new LevelUpBonusIcon[icon.Length];
		for ( int i=0; i<icon.Length; i++ ) {
			icon_obj[i] = (LevelUpBonusIcon)Instantiate( icon[i], Vector3.zero, Quaternion.identity );
			icon_obj[i].Setup();
		}
		// The shown icon is the one for the next bonus: with 5 icons and level 3, icon 4.
		icon_obj[(level+1)%icon.Length].SetDrawFlag( true );
		icon_idx = level;
	}
	
	public virtual void OnGUI () {
		GUI.depth = 8;
		if ( Event.current.type == EventType.Repaint ) {
			if ( ProjManage.CheckMainGameInput() != 0 ) {
				expStyle.alignment = TextAnchor.UpperLeft;
				string label = "Exp." + exp + " / " + exp_max + " " +exp_poolflg;
				float height = 18 * DeviceInfo.ResolutionHeight;
				float width = 128 * DeviceInfo.ResolutionWidth;
				float barheight = 16 * DeviceInfo.ResolutionWidth;
		
				// left
				float exp_pos = ( Screen.width / 2.0f ) - ( width / 2.0f );
				
				height = 99 * DeviceInfo.ResolutionHeight;
				label = "Lv." + level;
				GUI.Label(new Rect(exp_pos, height + 1.5f * DeviceInfo.ResolutionHeight, width, barheight), label, expStyle );
			}
		}
	}
	
	public virtual void Update () {
		CountExp();
		
		if ( bonus_wait_cnt > 0 ) {
			bonus_wait_cnt -= Time.deltaTime;
			if ( bonus_wait_cnt <= 0 ) {
				// Levels gained within one wait each get a bonus: level 7 with icon_idx 5 calls
				// LevelUpBonus twice.
				for ( int i=level-icon_idx; i>0; i-- ) {
					LevelUpBonus();
				}
			}
		}
		
		if ( BattleManage.ChkFeverTime() == 0 ) {
			if ( exp_poolflg == 1 ) {
				PoolRelease();
			}
		}
	}
	
	public virtual void LevelUpBonus () {
		icon_idx ++;
		// Bonus kind follows the new icon_idx: going from 4 to 5 gives case 0,
		// StageManage.TunamiPlay.
		int bonus_no = icon_idx%bonus_max;
		switch ( bonus_no ) {
			case 0:
				{
					StageManage.TunamiPlay();
					break;
				}
			case 1:
				{
					PopUpManage2.CreatePopUp( (int)ePopUp.POWER_OB_COIN );
					PopUpManage2.CreatePopUp( (int)ePopUp.MEDAL_UP );
					StateSystem.AddCoinMax();
					break;
				}
			case 2:
				{
					PopUpManage2.CreatePopUp( (int)ePopUp.PRIZE_GIFT );
					MedalSound.BonusPrizeGet();
					for ( int i = 0; i < PrizeManage.GetCreateGiftNum(); i ++ ) {
						GetMedal.CreateItem();
					}
					break;
				}
			case 3:
				{
					Wall.SetWall();
					break;
				}
			case 4:
				{
					ShootMedal.RapidFire();
					break;
				}
		}
		
		SetIconNext();
	}
	
	public static void ExpCount ( int cnt ) {
		// While the flag is 0, gains go to the animated target. While it is 1, they go to
		// exp_pool. Any other flag value drops them.
		if ( exp_poolflg == 0 ) {
			exp_next += cnt;
			
			exp_countmax = exp_next;
			CalcVec();
		}
		else if ( exp_poolflg == 1 ) {
			exp_pool += cnt;
		}
	}
	
	public static int GetExp () {
		return exp;
	}
	
	public static int GetExpMax () {
		return exp_max;
	}
	
	public static int GetLevel () {
		return level;
	}
	
	public static void SetPool () {
		exp_poolflg = 1;
		exp_pool = 0;
	}
	
	public static void PoolRelease () {
		// The flag is cleared before ExpCount so the released amount goes to exp_next and not back
		// into the pool.
		exp_poolflg = 0;
		ExpCount( (int)exp_pool );
		exp_pool = 0;
	}
	
	public static void CalcVec () {
		float exp_diff;
		exp_diff = 0;
		exp_diff = exp_next - exp_now;
		if ( exp_next > exp_max ) {
			exp_countmax = exp_max;
			exp_diff = exp_max - exp_now;
		}

		// The bar covers the gap in 20 frames, at no less than 0.05 per frame. For example, now 0,
		// next 25 and max 10 clamp the gap to 10, giving 0.5 per frame.
		exp_vec = exp_diff / 20.0f;

		if ( exp_vec <= 0.05f ) {
			exp_vec = 0.05f;
		}
	}
	
	public virtual void SetIconNext () {
		if ( level >= level_max ) {
			for ( int i=0; i<icon.Length; i++ ) {
				icon_obj[i].SetDrawFlag( false );
			}
		}
		else {
			// Hides the icon just used and shows the next one, wrapping by icon count.
			icon_obj[icon_idx%icon.Length].SetDrawFlag( false );
			icon_obj[(icon_idx+1)%icon.Length].SetDrawFlag( true );
		}
	}
	
	public virtual void CountExp () {
		if ( exp_vec > 0 ) {
			
			exp_now += exp_vec;
			if ( exp_now >= exp_countmax ) {
				exp_now = exp_countmax;
				
				if ( exp_now >= exp_max ) {
					// exp_next is cut by the old exp_max before LevelUp raises it. With next 25
					// and max 10, 15 carries over and is paced against the new max of 20.
					exp_next -= exp_max;
					exp_now = 0;
					exp_vec = 0;
					
					LevelUp();
					
					if ( exp_next > 0 ) {
						exp_countmax = exp_next;
						CalcVec();
					}
					else {
						exp_next = 0;
						exp_countmax = 0;
						exp_now = 0;
					}
					
				}
				else {
					// The bar stopped below exp_max, so the target snaps to the shown value and
					// the animation halts until the next ExpCount.
					exp_next = exp_now;
					exp_vec = 0;
				}
			}
			
			exp = Mathf.FloorToInt( exp_now );
		}
	}
	
	public virtual void LevelUp () {
		MedalSound.LevelUp();
		PopUpManage2.CreatePopUp((int)ePopUp.LEVEL_UP);
		level ++;
		if ( level >= level_max ) {
			level = level_max;
		}
		exp = 0;
		// Each level raises the requirement by 10, capped at 10000.
		exp_max += 10;
		if ( exp_max >= 10000 ) {
			exp_max = 10000;
		}
		
		bonus_wait_cnt = bonus_wait;
	}
}
