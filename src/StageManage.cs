/*
 * Scene manager whose static methods let other code start waves, medal showers and jackpots
 * through the single instance stored in Awake. Waves live in a fixed five-slot array; each Tunami
 * records its slot number and frees it through TunamiEnd, and TunamiColli and CheckTunami poll the
 * live ones. Showers and jackpots are separate CoinShower objects configured on creation that then
 * run themselves. Update also drips its own medals while MedalShower has switched that on, and
 * launches one stocked wave whenever none is running and fever time is off.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class StageManage : MonoBehaviour
{
    public Tunami tunami_prefab;

    [NonSerialized]
    public static Tunami[] tunami_prog;

    [NonSerialized]
    public static int tunami_max = 5;
    [NonSerialized]
    public static int tunami_stock;

    [NonSerialized]
    public static int allmedal = 40;

    [NonSerialized]
    public static StageManage myObj;

    int coin_set;
    int medal_shower = 20;
    int medal_num;
    int medal_maketim;
    int fever_sndtim;

    public Transform medal;

    public CoinShower coinshower_pre;

    [NonSerialized]
    public static int jackpot_end;

    public virtual void Awake()
    {
        // The static methods read prefabs through myObj, so they need this Awake to have run.
        myObj = (StageManage)gameObject.GetComponent(typeof(StageManage));
    }

    public virtual void Start()
    {
        tunami_prog = new Array(tunami_max).ToBuiltin(typeof(Tunami)) as Tunami[];
        {
            for (int i = 0; i < tunami_max; i++)
            {
                tunami_prog[i] = null;
            }
        }
        coin_set = 0;
        medal_maketim = 0;
        fever_sndtim = 0;

    }

    public virtual void OnDestroy()
    {
        // Clearing the static array makes TunamiColli and CheckTunami return 0 after this object
        // is gone.
        tunami_prog = null;
    }

    public virtual void Update()
    {


        // MedalMake returns 1 when the drip has finished, which switches it off.
        if (MedalMake() != 0)
        {
            coin_set = 0;
        }

        if (tunami_stock >= 1)
        {
            if (CheckTunami() == 0)
            {
                if (BattleManage.ChkFeverTime() == 0)
                {
                    TunamiPlay();
                    tunami_stock--;

                }
            }
        }

    }

    public static void TunamiPlay()
    {
        Item_Medal[] medals = null;
        medals = (Item_Medal[])FindObjectsOfType(typeof(Item_Medal));
        // Records how many medals exist in the scene when a wave is triggered.
        allmedal = medals.Length;

        MedalSound.PowerOfSea();
        PopUpManage2.CreatePopUp((int)ePopUp.POWER_OF_SEA);

        // The sound and popup play even when fever time stops the wave, and the stock gets the
        // wave back for later.
        if (BattleManage.ChkFeverTime() != 0)
        {
            tunami_stock++;
            return;
        }

        Vector3 pos;
        pos = new Vector3();

        {
            // Takes the first free slot; with all five slots busy, no wave is created.
            for (int i = 0; i < tunami_max; i++)
            {
                if (tunami_prog[i] == null)
                {

                    tunami_prog[i] = (Tunami)Instantiate(myObj.tunami_prefab, pos, Quaternion.identity);
                    tunami_prog[i].tunami_no = i;
                    break;
                }
            }
        }

    }


    /// <summary>
    /// Same slot search as TunamiPlay but with no fever check, sound or popup, and the new wave is
    /// put in fever mode.
    /// </summary>
    public static void TunamiFever(int final_fever)
    {
        Vector3 pos;
        pos = new Vector3();

        {
            for (int i = 0; i < tunami_max; i++)
            {
                if (tunami_prog[i] == null)
                {

                    tunami_prog[i] = (Tunami)Instantiate(myObj.tunami_prefab, pos, Quaternion.identity);
                    tunami_prog[i].tunami_no = i;
                    tunami_prog[i].SetFever(final_fever);
                    break;
                }
            }
        }

    }

    public static int TunamiColli(float z)
    {
        if (tunami_prog == null)
        {
            return 0;
        }

        // Slots are checked in order and the first nonzero hit wins; the Unity object test treats
        // destroyed waves as empty.
        for (int i = 0; i < tunami_max; i++)
        {
            if (tunami_prog[i])
            {
                int hit = tunami_prog[i].TunamiColliCheck(z);

                if (hit != 0)
                {
                    return hit;
                }
            }
        }
        return 0;
    }

    public static void TunamiEnd(int no)
    {
        tunami_prog[no] = null;
    }

    public static int CheckTunami()
    {
        if (tunami_prog == null)
        {
            return 0;
        }

        for (int i = 0; i < tunami_max; i++)
        {
            if (tunami_prog[i])
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Awake on the new shower runs before SetTableType, so the table and count set here are what
    /// it uses.
    /// </summary>
    public static void CoinShower(int val)
    {
        Vector3 pos;
        pos = new Vector3();
        CoinShower shower = null;
        shower = (CoinShower)Instantiate(myObj.coinshower_pre, pos, Quaternion.identity);
        shower.gameObject.SetActive(true);
        shower.SetTableType(val);
    }

    /// <summary>
    /// Type 4 loads the fever table with rate mode, and num serves as both the medal count and the
    /// point cap; CoinShower sets jackpot_end back to 1 when the shower ends.
    /// </summary>
    public static void JackPot(int num)
    {
        jackpot_end = 0;
        Vector3 pos;
        pos = new Vector3();
        CoinShower shower = null;
        shower = (CoinShower)Instantiate(myObj.coinshower_pre, pos, Quaternion.identity);
        shower.gameObject.SetActive(true);
        shower.SetTableType(4);
        shower.SetJackPot(num, num);
    }

    public static void SuperJackPot(int num)
    {
        jackpot_end = 0;
        Vector3 pos;
        pos = new Vector3();
        CoinShower shower = null;
        shower = (CoinShower)Instantiate(myObj.coinshower_pre, pos, Quaternion.identity);
        shower.gameObject.SetActive(true);
        shower.SetTableType(4);
        shower.SetSuperJackPot(num, num);
    }


    public static void MedalShower(int shower_num)
    {
        // Counts add up, so calling this during a running drip lengthens it.
        myObj.coin_set = 1;
        myObj.medal_shower = myObj.medal_shower + shower_num;
    }

    public virtual int MedalMake()
    {
        if (coin_set == 0)
        {
            medal_maketim = 0;
            fever_sndtim = 0;
            return 0;
        }

        medal_maketim++;
        // Drops on every third frame only, as in CoinShower.
        if (medal_maketim <= 2)
        {
            return 0;
        }

        medal_maketim = 0;
        int num;
		num = 0;
        // Truncating the random value times 2 gives 0 or 1, and 2 only when the value is exactly
        // 1.
        num = (int)(UnityEngine.Random.value * 2);
        medal_shower = medal_shower - num;
        {
            for (int i = 0; i < num; i++)
            {
                Vector3 pos = new Vector3((UnityEngine.Random.value - 0.5f) * 3, 10 + UnityEngine.Random.value * 2, 13);
                Instantiate(medal, pos, Quaternion.identity);
            }
        }

        // The coin sound plays on every second drop tick, whether or not that tick spawned medals.
        fever_sndtim++;
        if (fever_sndtim >= 2)
        {
            fever_sndtim = 0;
            MedalSound.CoinGets();
        }

        // medal_num is never assigned in this class, so it stays 0 and the drip ends once
        // medal_shower falls to 0 or below.
        if (medal_num >= medal_shower)
        {
            return 1;
        }
        return 0;
    }

    public static void JackPotEnd()
    {
        jackpot_end = 1;
    }


    public virtual void Main()
    {
    }
}
