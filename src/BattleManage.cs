/// <summary>
/// Runs the battle as a frame-driven state machine whose progress is kept in static fields, so it
/// carries over when the component is recreated. The loop spawns an enemy, waits for it to be
/// killed, shows the winner popup, starts a jackpot fever with its tunami waves, calls GodRevive,
/// then spawns the next enemy and loops. Other objects reach the live instance through static
/// methods (Damage, Dead, CheckDead, the attack-area queries) via myObj, so Start must run before
/// any of them. Every hit raises the jackpot counters, SetFeverMode pays them out, and OrbNum
/// together with the last enemy type decides whether the super jackpot applies.
/// </summary>
[System.Serializable]
public class BattleManage : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Total kills, raised in Dead; only DebugLog reads it.
    /// </summary>
    public static int EnemyDeadCount;
    /// <summary>
    /// Enemy types per level: EnemyMake2 wraps EnemyType to 0 and raises EnemyLevel on reaching it,
    /// and only the last type (index 4) can spawn orbs or pay the super jackpot.
    /// </summary>
    public static int EnemyTypeMax = 5;
    public static int EnemyType;
    /// <summary>
    /// HP values are mirrored from the live enemy so that EnemyMake can rebuild it from saved data.
    /// </summary>
    public static int EnemyHpMax;
    public static int EnemyHp;
    public static int EnemyDead;
    public static int EnemyLevelMax = 99;
    public static int EnemyLevel = 1;
    /// <summary>
    /// Both counters rise by one on each Damage call that finds a live enemy.
    /// </summary>
    public static int JackPotCount;
    public static int SuperJackPotCount;
    public static int OrbNum;
    /// <summary>
    /// Battle phase, from 0 to 9, run by Update; Start forces any value outside that range to 9.
    /// </summary>
    public static int state;
    /// <summary>
    /// Tunami step used by TunamiProg: 0 requests a wave, 1 waits, 2 means the wave finished (set
    /// by FeverTunamiEnd), 3 means all waves are done.
    /// </summary>
    public static int tunami_state;
    public static int tunami_cnt;
    public BattleEnemy enemy_prefab;
    private BattleEnemy EnemyObj;
    public UnityEngine.Transform orb_prefab;
    /// <summary>
    /// Live instance used by the static methods; assigned in Start.
    /// </summary>
    public static BattleManage myObj;
    /// <summary>
    /// Wave count per enemy type, indexed by EnemyType, so its length has to match EnemyTypeMax.
    /// </summary>
    private int[] EnemyTunamiNumTbl = new int[]{1, 1, 2, 2, 3};
    private int tunami_end;
    /// <summary>
    /// Seconds elapsed, used by the timed states 3, 6 and 8.
    /// </summary>
    private float wait_tim;
    public virtual void Start()
    {
        myObj = (BattleManage)this.gameObject.GetComponent(typeof(BattleManage));
        // A fresh run, or a save taken while an enemy was alive (state 1), restarts from state 0;
        // EnemyMake then restores the saved HP when save_flg is 1.
        if (StateSystem.save_flg == 0 || state == 1)
        {
            state = 0;
            tunami_state = 0;
            tunami_cnt = 0;
            tunami_end = 0;
        }
        BattleBack back = null;
        // When resuming in a later phase, each branch replays the setup that the skipped states
        // would have done, such as the BGM and the BattleBack fever flag.
        if (state == 2)
        {
            MedalSound.FeverBGMReq();
            BattlePopup.Winner();
            UnityEngine.Debug.Log("god win");
        }
        else if (state == 3 || state == 6)
        {
        }
        else if (state == 4 || state == 5)
        {
            MedalSound.FeverBGMReq();
            back = (BattleBack)this.gameObject.GetComponent(typeof(BattleBack));
            back.fever_flg = 1;
            // A wave that was running at save time (step 1) is counted as finished, so TunamiProg
            // moves on instead of waiting for an end signal that will not come.
            if (tunami_state == 1)
            {
                tunami_state = 2;
            }
        }
        else if (state == 7)
        {
            back = (BattleBack)this.gameObject.GetComponent(typeof(BattleBack));
            back.GodRevive();
        }
        // An invalid saved state falls into 9, which releases the exp pool and spawns the next
        // enemy.
        if (state < 0 || state >= 10)
        {
            state = 9;
        }
        UnityEngine.Debug.Log("battle state : " + state);
    }
    /// <summary>
    /// Runs one branch per frame; most branches advance with ++state, so the numeric order is the
    /// battle order, and state 9 returns to 1 rather than 0 because later enemies come from
    /// EnemyMake2.
    /// </summary>
    public virtual void Update()
    {
        BattleBack back = null;
        if (state == 0)
        {
            this.EnemyMake();
            ++state;
        }
        else if (state == 1)
        {
            // EnemyObj becomes null in Dead, so this branch waits for the kill.
            if (myObj.EnemyObj == null)
            {
                MedalSound.FeverBGMReq();
                BattlePopup.Winner();
                // Pairs with Exp.PoolRelease in state 9.
                Exp.SetPool();
                ++state;
            }
        }
        else if (state == 2)
        {
            if (BattlePopup.CheckEnd_Winner() != 0)
            {
                wait_tim = 0;
                ++state;
            }
        }
        else if (state == 3)
        {
            wait_tim += UnityEngine.Time.deltaTime;
            if (!(wait_tim < 2.0f))
            {
                this.SetFeverMode();
                ++state;
            }
        }
        else if (state == 4)
        {
            // With no CoinShower instance the jackpot counts as over, so state 4 cannot stall.
            if (this.NoCoinShower())
            {
                StageManage.jackpot_end = 1;
            }
            if (StageManage.jackpot_end == 1)
            {
                UnityEngine.Debug.Log("jackpot end");
                ++state;
            }
            // TunamiProg keeps running through states 4 and 5, so state 5 can wait for tunami_end.
            this.TunamiProg();
        }
        else if (state == 5)
        {
            if (tunami_end == 1)
            {
                if (this.CheckOrbZeus() != 0)
                {
                    BattlePopup.JackpotEnd();
                }
                else
                {
                    BattlePopup.GodSlayerEnd();
                }
                // On the last type (for example EnemyType 4, where 4+1 >= 5), fewer than 3 orbs
                // spawns another orb, and 3 or more, which means the super jackpot was just paid,
                // resets the count.
                if (EnemyType + 1 >= EnemyTypeMax && OrbNum < 3)
                {
                    this.OrbMake();
                }
                else if (EnemyType + 1 >= EnemyTypeMax && OrbNum >= 3)
                {
                    OrbNum = 0;
                }
                wait_tim = 0;
                ++state;
            }
            this.TunamiProg();
        }
        else if (state == 6)
        {
            wait_tim += UnityEngine.Time.deltaTime;
            if (!(wait_tim < 8.0f))
            {
                MedalSound.BGMReq();
                back = (BattleBack)this.gameObject.GetComponent(typeof(BattleBack));
                back.GodRevive();
                ++state;
            }
        }
        else if (state == 7)
        {
            back = (BattleBack)this.gameObject.GetComponent(typeof(BattleBack));
            if (back.CheckEndGodRevive() != 0)
            {
                wait_tim = 0;
                ++state;
            }
        }
        else if (state == 8)
        {
            wait_tim += UnityEngine.Time.deltaTime;
            if (!(wait_tim < 2.0f))
            {
                ++state;
            }
        }
        else if (state == 9)
        {
            Exp.PoolRelease();
            this.EnemyMake2();
            // Returns to 1, not 0, so the first-enemy path in EnemyMake is not taken again.
            state = 1;
        }
    }
    /// <summary>
    /// Creates the first enemy: with a save and nonzero HP it restores type, level and HP;
    /// otherwise it starts at type 0 and records the new enemy's own HP.
    /// </summary>
    public virtual void EnemyMake()
    {
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(0, 0, 0);
        if (StateSystem.save_flg == 1 && EnemyHp != 0)
        {
            EnemyObj = (BattleEnemy)UnityEngine.Object.Instantiate(myObj.enemy_prefab, pos, UnityEngine.Quaternion.identity);
            EnemyObj.gameObject.SetActive(true);
            EnemyObj.SetType(EnemyType, EnemyLevel);
            EnemyObj.SetHp(EnemyHp);
            EnemyObj.SetHpMax(EnemyHpMax);
        }
        else
        {
            EnemyObj = (BattleEnemy)UnityEngine.Object.Instantiate(myObj.enemy_prefab, pos, UnityEngine.Quaternion.identity);
            EnemyObj.gameObject.SetActive(true);
            EnemyObj.SetType(0, EnemyLevel);
            EnemyType = 0;
            EnemyHp = myObj.EnemyObj.GetHp();
            EnemyHpMax = EnemyObj.GetHpMax();
            EnemyDead = 0;
        }
        EnemyObj.EnemyStart();
    }
    public virtual void EnemyMake2()
    {
        BattleBack back = (BattleBack)this.gameObject.GetComponent(typeof(BattleBack));
        back.fever_flg = 0;
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(0, 0, 0);
        EnemyObj = (BattleEnemy)UnityEngine.Object.Instantiate(myObj.enemy_prefab, pos, UnityEngine.Quaternion.identity);
        EnemyObj.gameObject.SetActive(true);
        // Example: EnemyType 4 becomes 5 >= 5, so it wraps to 0 and the level rises, capped at 99.
        EnemyType += 1;
        if (EnemyType >= EnemyTypeMax)
        {
            EnemyLevel += 1;
            if (EnemyLevel >= EnemyLevelMax)
            {
                EnemyLevel = EnemyLevelMax;
            }
            EnemyType = 0;
        }
        EnemyObj.SetType(EnemyType, EnemyLevel);
        EnemyObj.EnemyStart();
        // Read after EnemyStart so the stored HP matches the enemy as started.
        EnemyHp = myObj.EnemyObj.GetHp();
        EnemyHpMax = EnemyObj.GetHpMax();
        EnemyDead = 0;
    }
    /// <summary>
    /// Pays the jackpot when a fever starts, clears the field through PeopleManage.AllDelete, and
    /// resets the tunami progress so TunamiProg begins at step 0.
    /// </summary>
    public virtual void SetFeverMode()
    {
        BattleBack back = null;
        if (this.CheckOrbZeus() != 0)
        {
            // Super jackpot is 20% of hits, capped at 2000; for example 5000 hits pays 1000 and
            // 12000 hits pays 2000.
            float jpnum = SuperJackPotCount * 0.2f;
            if (!(jpnum < 2000))
            {
                jpnum = 2000;
            }
            UnityEngine.Debug.Log("jack pot " + jpnum);
            StageManage.SuperJackPot(((int)(jpnum)));
            SuperJackPotCount = 0;
            JackPotCount = 0;
            BattlePopup.JackpotStart();
        }
        else
        {
            // Normal jackpot is hits divided by 5 with integer division, capped at 300; for
            // example 1234 hits pays 246. SuperJackPotCount is not reset here, so it keeps growing
            // until a super jackpot.
            int jpnum = JackPotCount / 5;
            if (jpnum >= 300)
            {
                jpnum = 300;
            }
            UnityEngine.Debug.Log("jack pot " + jpnum);
            StageManage.JackPot(jpnum);
            JackPotCount = 0;
            BattlePopup.GodSlayerStart();
        }
        PeopleManage.AllDelete();
        back = (BattleBack)this.gameObject.GetComponent(typeof(BattleBack));
        back.fever_flg = 1;
        tunami_state = 0;
        tunami_cnt = 0;
        tunami_end = 0;
    }
    /// <summary>
    /// At step 0 it requests a wave and passes 1 when it is the last wave for this type outside
    /// super mode. Example: type 4 has 3 waves, so counts 0 and 1 pass 0 and count 2 passes 1;
    /// after the third wave, count 3 &gt;= 3 moves to step 3.
    /// </summary>
    public virtual void TunamiProg()
    {
        if (tunami_state == 0)
        {
            if (tunami_cnt >= EnemyTunamiNumTbl[EnemyType] - 1 && this.CheckOrbZeus() == 0)
            {
                StageManage.TunamiFever(1);
                UnityEngine.Debug.Log("fever end");
            }
            else
            {
                StageManage.TunamiFever(0);
            }
            ++tunami_state;
        }
        else if (tunami_state == 1)
        {
        }
        else if (tunami_state == 2)
        {
            ++tunami_cnt;
            tunami_state = 0;
            if (tunami_cnt >= EnemyTunamiNumTbl[EnemyType] && this.CheckOrbZeus() == 0)
            {
                tunami_state = 3;
            }
            // In super mode the wave count is ignored, and waves repeat until
            // StageManage.jackpot_end is set.
            if (StageManage.jackpot_end != 0 && this.CheckOrbZeus() != 0)
            {
                tunami_state = 3;
            }
        }
        else if (tunami_state == 3)
        {
            tunami_end = 1;
        }
    }
    /// <summary>
    /// Returns 1 when at least 3 orbs are held and the current type is the last one.
    /// </summary>
    public virtual int CheckOrbZeus()
    {
        return (OrbNum >= 3 && EnemyType + 1 >= EnemyTypeMax) ? 1 : 0;
    }
    public virtual void OrbMake()
    {
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(0, 8, 12);
        UnityEngine.Object.Instantiate(orb_prefab, pos, UnityEngine.Quaternion.identity);
    }
    public virtual bool NoCoinShower()
    {
        if (CoinShower.Instance == null)
        {
            UnityEngine.Debug.Log("coin shower none");
            return true;
        }
        return false;
    }
    /// <summary>
    /// Always returns 0; the counters rise only when an enemy exists to take the hit.
    /// </summary>
    public static int Damage(int dmg)
    {
        if (myObj.EnemyObj == null)
        {
            return 0;
        }
        myObj.EnemyObj.Damage(dmg);
        EnemyHp = myObj.EnemyObj.GetHp();
        JackPotCount += 1;
        SuperJackPotCount += 1;
        return 0;
    }
    /// <summary>
    /// Reports 1 when there is no enemy, so walkers treat the gap between enemies as dead.
    /// </summary>
    public static int CheckDead()
    {
        return (myObj.EnemyObj != null) ? myObj.EnemyObj.GetDeadFlg() : 1;
    }
    public static void Dead()
    {
        // Clearing the reference is what state 1 in Update waits for.
        myObj.EnemyObj = null;
        EnemyDeadCount += 1;
        EnemyDead = 1;
    }
    public static int CheckAtkArea(float x)
    {
        float atkx = GetAtkArea();
        return (x < atkx) ? 0 : 1;
    }
    /// <summary>
    /// Unity's bool conversion is false for destroyed objects too; the fallback line is screen
    /// center plus 10 scaled pixels.
    /// </summary>
    public static float GetAtkArea()
    {
        return (((bool)(myObj.EnemyObj))) ? myObj.EnemyObj.GetAtkArea() : (UnityEngine.Screen.width / 2f) + (10 * DeviceInfo.ResolutionWidth);
    }
    public static void FeverTunamiEnd()
    {
        tunami_state = 2;
    }
    /// <summary>
    /// Any state after the kill counts as fever time, including the winner popup and the revive.
    /// </summary>
    public static int ChkFeverTime()
    {
        return (state > 1) ? 1 : 0;
    }
    public static void OrbCount()
    {
        OrbNum += 1;
    }
    /// <summary>
    /// Returns 0 without an enemy; otherwise it returns the enemy's damage kind, which BattlePeople
    /// uses only to pick a sound.
    /// </summary>
    public static int CheckEnemyDamage(int dmg)
    {
        return (!((bool)(myObj.EnemyObj))) ? 0 : myObj.EnemyObj.CheckDamage(dmg);
    }
    public static void DebugLog()
    {
        UnityEngine.Debug.Log("dead cnt : " + EnemyDeadCount);
        UnityEngine.Debug.Log("type : " + EnemyType);
        UnityEngine.Debug.Log("hp max : " + EnemyHpMax);
        UnityEngine.Debug.Log("hp : " + EnemyHp);
        UnityEngine.Debug.Log("dead : " + EnemyDead);
        UnityEngine.Debug.Log("enemy level : " + EnemyLevel);
        UnityEngine.Debug.Log("jack pot : " + JackPotCount);
        UnityEngine.Debug.Log("super jack : " + SuperJackPotCount);
        UnityEngine.Debug.Log("orb num : " + OrbNum);
        UnityEngine.Debug.Log("state : " + state);
        UnityEngine.Debug.Log("tunami_state : " + tunami_state);
        UnityEngine.Debug.Log("tunami_cnt : " + tunami_cnt);
    }
}
