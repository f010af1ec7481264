/*
 * Runs one medal shower: each active frame it drops a random small batch of medals from a spawn
 * point, picking each medal's kind from a weighted table, until its remaining count reaches zero,
 * and then destroys itself. A caller instantiates it and then calls SetTableType, which loads the
 * weight table and usually the medal count; jackpots then call SetJackPot or SetSuperJackPot to
 * set the count and a point cap. Update is a small state machine: state 0 drops medals, and states
 * 1 and 2 first count the on-screen counter up, used only by the super jackpot. In rate mode each
 * medal adds points by kind, and the shower stops early once the points reach the cap.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class CoinShower : MonoBehaviour
{
    [NonSerialized]
    public static CoinShower Instance = null;

    /// <summary>
    /// Medals still to drop; CoinShowerExe subtracts each batch before spawning it, and the object
    /// destroys itself once this is zero or less.
    /// </summary>
    public int medal_shower;
    public int medal_num;
    public int medal_maketim;
    public int fever_sndtim;
    /// <summary>
    /// Upper bound for the random batch size; with 2 a batch is mostly 0 or 1 medal.
    /// </summary>
    public int medal_samenum;
    /// <summary>
    /// 0 is a normal shower, 1 a jackpot, 2 a super jackpot with a live counter, and -1 the wave
    /// shower; any nonzero value removes the every-third-frame throttle.
    /// </summary>
    public int jackpot_flg;

    /// <summary>
    /// Rate-mode points earned so far and the cap; in StageManage both jackpots pass the medal
    /// count as the cap.
    /// </summary>
    public int medal_sumrate;
    public int medal_ratemax;

    public int rateflg;
    public int table_type;
    /// <summary>
    /// Points per medal kind, indexed by the level GetRoulette returns.
    /// </summary>
    float[] ratepnt_tbl;

    public Item_Medal medal_porn;
    public Item_Medal medal_knight;
    public Item_Medal medal_bishop;
    public Item_Medal medal_hero;

    /// <summary>
    /// Flat (level, weight) pairs whose weights are percentages checked against a roll in 0 to 100.
    /// </summary>
    float[] table;

    public int state = 0;
    float se_wait = 0.0f;

    public NumberTex jackpot_num;
    NumberTex jackpot_counter;
    int jack_countup = 0;

    float wait = 0.0f;

    /// <summary>
    /// Fixed jackpot spawn points chosen by GetCoinPos: positive x on one side of the field,
    /// negative x on the other.
    /// </summary>
    Vector3 coin_tbl1 = new Vector3(6, 10f, 5);
    Vector3 coin_tbl2 = new Vector3(5, 10f, 5);
    Vector3 coin_tbl3 = new Vector3(4, 10f, 5);
    Vector3 coin_tbl4 = new Vector3(6, 8f, 5);
    Vector3 coin_tbl5 = new Vector3(5, 8f, 5);
    Vector3 coin_tbl6 = new Vector3(4, 8f, 5);
    Vector3 coin_tbl7 = new Vector3(-6, 10f, 5);
    Vector3 coin_tbl8 = new Vector3(-5, 10f, 5);
    Vector3 coin_tbl9 = new Vector3(-4, 10f, 5);
    Vector3 coin_tbl10 = new Vector3(-6, 8f, 5);
    Vector3 coin_tbl11 = new Vector3(-5, 8f, 5);
    Vector3 coin_tbl12 = new Vector3(-4, 8f, 5);

    /// <summary>
    /// Runs during Instantiate, before the caller's SetTableType, so the resets here never override
    /// the caller's setup.
    /// </summary>
    public virtual void Awake()
    {
        Instance = (CoinShower)gameObject.GetComponent(typeof(CoinShower));

        medal_num = 0;
        medal_maketim = 0;
        fever_sndtim = 0;
        medal_sumrate = 0;
        jackpot_flg = 0;

        state = 0;
        se_wait = 0;

        RatePointTblMake();

        Vector3 posi = new Vector3(0, 0, 0);
        jackpot_counter =
            (NumberTex)Instantiate(jackpot_num, posi, Quaternion.identity);
        // The counter starts hidden (SetPutFlg(0)) and is shown later by the super jackpot states.
        jackpot_counter.FirstInit(4, 0);
        jackpot_counter.SetPutFlg(0);
        jackpot_counter.SetNumSize(0.75f); ;

        // Centers the counter horizontally, shifted left by 60 scaled units, 28 scaled units from
        // the top edge.
        jackpot_counter.SetPosition((int)(Screen.width / 2f - 60 * DeviceInfo.ResolutionWidth), (int)(28 * DeviceInfo.ResolutionHeight));
    }

    public virtual void Start()
    {
        se_wait = 0;
    }

    public virtual void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    public virtual void Update()
    {
        // State 1 is entered only from SetSuperJackPot; state 3 halts all dropping.
        switch (state)
        {
            case 0:
                CoinShowerExe();
                break;
            case 1:

                jackpot_counter.SetPutFlg(1);
                // Counts up at about 500 per second; with medal_shower 1000 the display reaches
                // its target after about 2 seconds, then waits 1 second in state 2 before dropping
                // starts.
                jack_countup += (int)(500 * Time.deltaTime);
                if (jack_countup >= medal_shower)
                {
                    jack_countup = medal_shower;
                    wait = 0;
                    state++;
                }

                jackpot_counter.SetNumber(jack_countup);

                break;
            case 2:

                wait += Time.deltaTime;

                if (wait >= 1)
                {
                    state = 0;
                }

                break;
            case 3:
                break;
        }
    }

    public virtual void CoinShowerExe()
    {
        // A normal shower passes only on every third call: the count runs 1, 2 (return), 3 (drop
        // and reset).
        medal_maketim++;

        if (medal_maketim <= 2 && jackpot_flg == 0)
        {
            return;
        }
        medal_maketim = 0;

        int num;
        num = 0;
        // Batch size comes from the random value times medal_samenum, truncated, and is clamped so
        // the count cannot drop below zero.
        num = (int)(UnityEngine.Random.value * medal_samenum);
        if (medal_shower - num < 0) num = medal_shower;
        		medal_shower = medal_shower - num;
        // The sound timer advances only on frames that drop medals.
        if (num > 0) SECtl();
        int i;
        i = 0;
        {
            for (; i < num; i++)
            {
                int icon_level = GetRoulette();
                // Each drawn medal adds its points first; a draw that overshoots the cap clamps
                // the sum and is not spawned, and the next draw that finds the sum at the cap ends
                // the shower.
                if (rateflg == 1)
                {
                    if (medal_sumrate == medal_ratemax)
                    {
                        Debug.Log(medal_ratemax - medal_shower);
                        medal_shower = 0;
                        break;
                    }
                    medal_sumrate += (int)ratepnt_tbl[icon_level];//hosei
                    // Example: cap 10, sum 8, level 3 drawn gives 18, clamped to 10, and no medal
                    // appears for that draw.
                    if (medal_sumrate > medal_ratemax)
                    {
                        medal_sumrate = medal_ratemax;
                        continue;
                    }
                }

                Vector3 pos;
                pos = new Vector3();
                // Jackpot medals start from the fixed points and get a velocity; the other
                // showers, the wave shower included, drop from the random back area.
                if (jackpot_flg > 0)
                {
                    // medal_shower does not change inside this loop, so every medal of one batch
                    // gets the same fixed point.
                    pos = GetCoinPos();
                }
                else
                {
                    pos = GetCoinPosBack();
                }

                Item_Medal medal = null;
                switch (icon_level)
                {
                    case 0:
                        medal = (Item_Medal)Instantiate(medal_porn, pos, Quaternion.identity);
                        break;
                    case 1:
                        medal = (Item_Medal)Instantiate(medal_knight, pos, Quaternion.identity);
                        break;
                    case 2:
                        medal = (Item_Medal)Instantiate(medal_bishop, pos, Quaternion.identity);
                        break;
                    case 3:
                        medal = (Item_Medal)Instantiate(medal_hero, pos, Quaternion.identity);
                        break;

                }

                if (jackpot_flg > 0)
                {
                    // Z speed lies between -0.2 and -0.04; x speed of 0.05 to 0.17 always points
                    // toward the center, positive for points at x 0 or less.
                    Vector3 spd = new Vector3(0, 0, -0.2f + UnityEngine.Random.value * 0.16f);
                    if (pos.x <= 0) { spd.x = 0.05f + UnityEngine.Random.value * 0.12f; }
                    else { spd.x = -0.05f - UnityEngine.Random.value * 0.12f; }

                    medal.MedalShower(spd);
                }


            }
        }

        // The super jackpot counter shows only while CheckMainGameInput returns nonzero, and it
        // shows points left to the cap in rate mode or medals left otherwise.
        if (jackpot_flg == 2)
        {
            if (ProjManage.CheckMainGameInput() != 0)
            {
                jackpot_counter.SetPutFlg(1);
            }
            else
            {
                jackpot_counter.SetPutFlg(0);
            }

            if (rateflg == 1)
            {
                jackpot_counter.SetNumber(medal_ratemax - medal_sumrate);
            }
            else
            {
                jackpot_counter.SetNumber(medal_shower);
            }

        }

        // Reaching zero ends the shower; jackpots report the end to StageManage, and the counter
        // made in Awake is destroyed together with this object.
        if (medal_shower <= 0)
        {
            if (jackpot_flg >= 1)
            {
                StageManage.JackPotEnd();
            }
            Destroy(jackpot_counter.gameObject);
            Destroy(gameObject);
        }

    }

    public virtual Vector3 GetCoinPosBack()
    {
        // X lies within 1.5 of center, y between 10 and 12, z at 13.
        Vector3 pos = new Vector3((UnityEngine.Random.value - 0.5f) * 3, 10 + UnityEngine.Random.value * 2, 13);
        return pos;
    }

    public virtual Vector3 GetCoinPos()
    {
        Vector3 pos = new Vector3(0, 0, 0);
        // Because 6 is even, the remainder keeps the count's parity, so only six points are used:
        // even counts give 0, 2 or 4, and odd counts give 7, 9 or 11; for example, 7 leaves 1,
        // adds 6 and gives coin_tbl8.
        int table_no = medal_shower % 6;
        if ((medal_shower & 1) != 0)
        {
            table_no += 6;
        }

        switch (table_no)
        {
            case 0:
                pos = coin_tbl1;
                break;
            case 1:
                pos = coin_tbl2;
                break;
            case 2:
                pos = coin_tbl3;
                break;
            case 3:
                pos = coin_tbl4;
                break;
            case 4:
                pos = coin_tbl5;
                break;
            case 5:
                pos = coin_tbl6;
                break;
            case 6:
                pos = coin_tbl7;
                break;
            case 7:
                pos = coin_tbl8;
                break;
            case 8:
                pos = coin_tbl9;
                break;
            case 9:
                pos = coin_tbl10;
                break;
            case 10:
                pos = coin_tbl11;
                break;
            case 11:
                pos = coin_tbl12;
                break;
        }

        return pos;
    }

    /// <summary>
    /// Walks the pairs adding weights until the running sum reaches the roll. Example with the
    /// level 1 table: roll 99.7 passes 80 and 99.5 and stops at 99.9975, so level 2. A roll above
    /// the total weight returns 0.
    /// </summary>
    public virtual int GetRoulette()
    {
        int idx;
        idx = 0;
        float weight_sum = 0;
        int pair_num = table.Length / 2;
        float roll = UnityEngine.Random.value * 100;

        {
            for (int j = 0; j < pair_num; j++)
            {
                weight_sum += table[j * 2 + 1];
                if (weight_sum >= roll)
                {
                    idx = (int)table[j * 2];
                    break;
                }
            }
        }
        return idx;
    }

    public virtual void SetTableType(int val)
    {
        // Types 0 and 1 load the same table; only type 4, the fever table, turns rate mode on, and
        // any other type leaves rateflg at 0.
        table_type = val;
        rateflg = 0;
        switch (table_type)
        {
            case 0:
            case 1:
                SetLevel1Table();
                break;
            case 2:
                SetLevel2Table();
                break;
            case 3:
                SetLevel3Table();
                break;
            case 4:
                SetFeverTable();
                rateflg = 1; //hosei
                break;
            case 5:
                SetTunamiTable();
                break;
            case 6:
                SetSideLevel1Table();
                break;
            case 7:
                SetSideLevel2Table();
                break;
            case 8:
                SetSideLevel3Table();
                break;
        }
    }

    /// <summary>
    /// Called after SetTableType(4), whose fever table leaves the medal count unset, so this
    /// supplies the count and the point cap.
    /// </summary>
    public virtual void SetJackPot(int num, int ratemax)
    {
        jackpot_flg = 1;
        medal_shower = num;
        medal_ratemax = ratemax;
    }

    public virtual void SetSuperJackPot(int num, int ratemax)
    {
        // Flag 2 enables the live counter, and state 1 runs the count-up before any medal drops.
        jackpot_flg = 2;
        medal_shower = num;
        medal_ratemax = ratemax;

        state = 1;
    }

    public virtual void SetSideLevel1Table()
    {
        // The side tables set fixed counts with no bonus, unlike the level tables below.
        table = new Array(0, 80, 1, 19.5f, 2, 0.49f, 3, 0.01f).ToBuiltin(typeof(float)) as float[];
        medal_shower = 2;
        medal_samenum = 2;

    }

    public virtual void SetSideLevel2Table()
    {
        table = new Array(0, 75, 1, 21.0f, 2, 3.95f, 3, 0.05f).ToBuiltin(typeof(float)) as float[];
        medal_shower = 3;
        medal_samenum = 2;

    }

    public virtual void SetSideLevel3Table()
    {
        table = new Array(0, 70, 1, 22.0f, 2, 7.5f, 3, 0.5f).ToBuiltin(typeof(float)) as float[];
        medal_shower = 4;
        medal_samenum = 2;

    }

    public virtual void SetLevel1Table()
    {
        table = new Array(0, 80, 1, 19.5f, 2, 0.4975f, 3, 0.0025f).ToBuiltin(typeof(float)) as float[];
        // The count is the base value plus whatever PrizeManage.GetMedalBonus returns.
        medal_shower = 2 + PrizeManage.GetMedalBonus();
        medal_samenum = 2;
    }

    public virtual void SetLevel2Table()
    {
        table = new Array(0, 75, 1, 21.0f, 2, 3.99f, 3, 0.01f).ToBuiltin(typeof(float)) as float[];
        medal_shower = 3 + PrizeManage.GetMedalBonus();
        medal_samenum = 2;
    }

    public virtual void SetLevel3Table()
    {
        table = new Array(0, 70, 1, 22.0f, 2, 7.9f, 3, 0.1f).ToBuiltin(typeof(float)) as float[];
        medal_shower = 4 + PrizeManage.GetMedalBonus();
        medal_samenum = 2;
    }

    public virtual void SetFeverTable()
    {
        table = new Array(0, 80, 1, 19.5f, 2, 0.4975f, 3, 0.0025f).ToBuiltin(typeof(float)) as float[];
        medal_samenum = 2;
    }

    public virtual void SetTunamiTable()
    {
        // Single pair, so every medal in a wave shower is level 0.
        table = new Array(0, 100).ToBuiltin(typeof(float)) as float[];

        // Count grows with Exp.level; for example, level 25 fails the first two tests and gets 15.
        if (Exp.level <= 10)
        {
            medal_shower = 10;
        }
        else if (Exp.level <= 20)
        {
            medal_shower = 12;
        }
        else if (Exp.level <= 30)
        {
            medal_shower = 15;
        }
        else if (Exp.level <= 40)
        {
            medal_shower = 17;
        }
        else
        {
            medal_shower = 20;
        }
        medal_samenum = 2;
        // -1 makes the shower run every frame and still treats it as non-jackpot, so it uses the
        // back spawn area and sends no end report.
        jackpot_flg = -1;
    }


    public virtual void RatePointTblMake()
    {
        ratepnt_tbl = new Array(1, 2, 3, 10).ToBuiltin(typeof(float)) as float[];
    }


    public virtual void SECtl()
    {
        // The sound plays once per 1.5 seconds of time spent on dropping frames, then the timer
        // restarts.
        se_wait += Time.deltaTime;
        if (se_wait >= 1.5f)
        {
            MedalSound.CoinShowerSe();
            se_wait = 0;
        }

    }


    public virtual void Main()
    {
    }
}
