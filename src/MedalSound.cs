/*
 * Plays the game's sound effects and music through one scene instance that static methods reach
 * through a shared field. Awake stores that instance, and each effect method calls Play on one
 * AudioSource assigned in the Inspector. Music changes are requests: BGMReq and FeverBGMReq only
 * record a state and a target track. FixedUpdate then advances BGMState once per physics step,
 * fading the current source out before starting the requested one looping. BGMStopReq and
 * BGMPlayReq skip that state machine and act on the current track at once.
 */
using UnityEngine;

[System.Serializable]
public partial class MedalSound : MonoBehaviour {

    [System.NonSerialized]
    public static GameObject    soundObject;
    [System.NonSerialized]
    public static MedalSound    snd;

    /// <summary>
    /// Each static effect method plays one of these sources, and bonus_prize_get is played by two
    /// of them. A source left unassigned makes its method throw when that method is called.
    /// </summary>
    public AudioSource    touch_start;
    public AudioSource    menu_set;
    public AudioSource    menu_sel;
    public AudioSource    start;

    public AudioSource    menu_call;
    public AudioSource    menu_out;
    public AudioSource    button_main;
    public AudioSource    button_tab;
    public AudioSource    coin_get;
    public AudioSource    coin_gets;
    public AudioSource    prize_get;
    public AudioSource    coin_lost;
    public AudioSource    bonus_prize_lost;
    public AudioSource    prize_hitfall;
    public AudioSource    gift_of_coin;
    public AudioSource    orb_get;
    public AudioSource    medal_knight_get;
    public AudioSource    medal_bishop_get;
    public AudioSource    medal_brave_get;
    public AudioSource    bonus_prize_whit;
    public AudioSource    coin_rev;
    public AudioSource    medal_powup;
    public AudioSource    prize_slow;
    public AudioSource    coin_shoot;
    public AudioSource    coin_powshoot;
    public AudioSource    tap;
    public AudioSource    slide;
    public AudioSource    coin_whit;
    public AudioSource    coin_prizehit;
    public AudioSource    coin_prizehit_hpo;
    public AudioSource    vacum_st;
    public AudioSource    vacum_ab;
    public AudioSource    tunami_1;
    public AudioSource    tunami_2;
    /// <summary>
    /// The four music sources from here to zeus_bgm are reached by number through GetBGMSource (bgm
    /// is 0, fever_bgm 1, aporon_bgm 2, zeus_bgm 3), never directly by BGMState.
    /// </summary>
    public AudioSource    bgm;

    public AudioSource    fever_bgm;
    public AudioSource    aporon_bgm;
    public AudioSource    zeus_bgm;
    public AudioSource    register;

    public AudioSource    bonus_prize_get;
    public AudioSource    medal_bonus;
    public AudioSource    medal_exp;
    public AudioSource    levelup;
    public AudioSource    medal_noshoot;
    public AudioSource    pusher_start;
    public AudioSource    power_of_sea;
    public AudioSource    power_of_the_earth;
    public AudioSource    coin_shower;
    public AudioSource    pol_shot;

    public AudioSource    prize_bonus_get;
    public AudioSource    btl_battle_call;
    public AudioSource    btl_start_call;
    public AudioSource    btl_youwin_call;
    public AudioSource    btl_soldier_attack;
    public AudioSource    btl_knight_attack;
    public AudioSource    btl_bishop_attack;
    public AudioSource    btl_brave_attack;
    public AudioSource    btl_attack_critical;
    public AudioSource    btl_attack_end;
    public AudioSource    btl_god_end;
    public AudioSource    btl_god_revival;
    public AudioSource    btl_hades_damage;
    public AudioSource    btl_hades_end;
    public AudioSource    btl_hades_laugh;
    public AudioSource    btl_hades_short_breathed;
    public AudioSource    btl_medousa_damage;
    public AudioSource    btl_medousa_end;
    public AudioSource    btl_medousa_laugh;
    public AudioSource    btl_medousa_short_breathed;
    public AudioSource    btl_dragon_damage;
    public AudioSource    btl_dragon_end;
    public AudioSource    btl_dragon_laugh;
    public AudioSource    btl_dragon_short_breathed;
    public AudioSource    btl_apolon_damage;
    public AudioSource    btl_apolon_end;
    public AudioSource    btl_apolon_laugh;
    public AudioSource    btl_apolon_short_breathed;
    public AudioSource    btl_zeus_damage;
    public AudioSource    btl_zeus_end;
    public AudioSource    btl_zeus_laugh;
    public AudioSource    btl_zeus_short_breathed;


    //BGM制御
    int     bgm_state;
    /// <summary>
    /// Volume of the current track, from 0 to 1, kept here and copied to the source so that a fade
    /// can continue from it across physics steps.
    /// </summary>
    float   bgm_vol;
    /// <summary>
    /// Number of the track now playing, in the range that GetBGMSource accepts; it changes only
    /// when a fade reaches its end in state 2.
    /// </summary>
    int     bgm_no;
    /// <summary>
    /// Track to start once the fade ends; until then it has no effect, so a later request
    /// overwrites an earlier one that has not been used yet.
    /// </summary>
    int     bgm_req;


    #region MonoBehaviour methods

    /// <summary>
    /// Registers this instance as the single global sound object that all static methods play
    /// through; they fail if no MedalSound has woken.
    /// </summary>
    public virtual void Awake()
    {
        soundObject  = this.gameObject;
        // Looks the component up by type name, so renaming the class breaks this lookup.
        snd     = (MedalSound)soundObject.GetComponent( "MedalSound" );

        // Starts idle at full volume on track 0, which matches BgmStart playing bgm directly.
        bgm_state = 0;
        bgm_vol = 1f;
        bgm_no  = 0;
        bgm_req = 0;
    }

    public virtual void Start()
    {
        
    }

    public virtual void FixedUpdate()
    {
        // The fade is paced by physics steps, not by frames; with a 0.02-second fixed step, a full
        // fade lasts about 0.4 seconds.
        BGMState();
    }

    /// <summary>
    /// Clears the static reference so CoinGet and CoinGets can skip playing after destruction; the
    /// other static methods still require snd.
    /// </summary>
    public virtual void OnDestroy()
    {
        snd = null;
    }

    #endregion

    #region SE

    public static void BgmStart()
    {
        // BGM methods return early when ProjManage.bgm_off is nonzero.
        if( ProjManage.bgm_off != 0 ) return;
        // Plays without touching bgm_state or loop, so the source keeps the loop setting it has in
        // the Inspector.
        snd.bgm.Play();
    }

    public static void TouchStartSe()
    {
        // AudioSource.Play restarts a source that is already playing, so calling one of these
        // methods quickly again cuts off the previous play of that sound.
        snd.touch_start.Play();
    }

    public static void MenuSet()
    {
        snd.menu_set.Play();
    }

    public static void MenuSel()
    {
        snd.menu_sel.Play();
    }

    public static void MenuStart()
    {
        snd.start.Play();
    }

    public static void MenuCall()
    {
        snd.menu_call.Play();
    }

    public static void MenuOut()
    {
        snd.menu_out.Play();
    }

    public static void ButtonMain()
    {
        snd.button_main.Play();
    }

    public static void ButtonTab()
    {
        snd.button_tab.Play();
    }

    public static void Register()
    {

        snd.register.Play();
    }

    public static void CoinGet()
    {
    // Guarded by the Unity object test, so this sound is skipped when snd is absent or destroyed.
    if( !!snd )    snd.coin_get.Play();
    }

    public static void CoinGets()
    {
        if( !!snd )    snd.coin_gets.Play();
    }

    public static void CoinOut()
    {
        snd.coin_lost.Play();
    }

    public static void PrizeGet()
    {
        snd.prize_get.Play();
    }

    public static void BonusPrizeGet()
    {
        // The same source as BonusCoinGetSe, so the two methods sound alike.
        snd.bonus_prize_get.Play();
    }

    public static void BonusPrizeLost()
    {
        snd.bonus_prize_lost.Play();
    }

    public static void PrizeHitFall()
    {
        snd.prize_hitfall.Play();
    }

    public static void BonusPrizeWHit()
    {
        snd.bonus_prize_whit.Play();
    }


    public static void GetGiftOfCoin()
    {
        
        snd.gift_of_coin.Play();
    }

    public static void OrbGet()
    {
        snd.orb_get.Play();
    }

    public static void MedalKnightGet()
    {
        snd.medal_knight_get.Play();
    }

    public static void MedalBishopGet()
    {
        snd.medal_bishop_get.Play();
    }

    public static void MedalBraveGet()
    {
        snd.medal_brave_get.Play();
    }

    public static void BonusMedal()
    {
        snd.medal_bonus.Play();
    }

    public static void BonusExp()
    {
        snd.medal_exp.Play();
    }

    public static void LevelUp()
    {
        snd.levelup.Play();
    }

    public static void CoinRev()
    {
        snd.coin_rev.Play();
    }

    public static void NoCoinShoot()
    {
        snd.medal_noshoot.Play();
    }

    public static void MedalPowUp()
    {
        snd.medal_powup.Play();
    }

    public static void PusherStart()
    {
        snd.pusher_start.Play();
    }

    public static void PrizeSlow()
    {
        snd.prize_slow.Play();
    }

    public static void CoinShoot()
    {
        snd.coin_shoot.Play();
    }

    public static void CoinPowShoot()
    {
        snd.coin_powshoot.Play();
    }

    public static void Tap()
    {
        snd.tap.Play();
    }

    public static void Slide()
    {
        snd.slide.Play();
    }

    public static void CoinWallHit()
    {
        snd.coin_whit.Play();
    }

    public static void CoinPrizeHit()
    {
        snd.coin_prizehit.Play();
    }

    public static void CoinPrizeHitHPO()
    {
        snd.coin_prizehit_hpo.Play();
    }

    public static void VacumStart()
    {
        snd.vacum_st.Play();
    }
    
    public static void VacumAb()
    {
        snd.vacum_ab.Play();
    }
    
    public static void Tunami1()
    {
        snd.tunami_1.Play();
    }
    
    public static void Tunami2()
    {
        snd.tunami_2.Play();
    }

    /// <summary>
    /// Starts a fade-out of the current track, after which track 0 starts; FeverBGMReq does the
    /// same with track 1.
    /// </summary>
    public static void BGMReq()
    {
        if( ProjManage.bgm_off != 0 ) return;
        // Calling again during a fade only changes the target and does not reset bgm_vol, so the
        // fade continues from where it is. For example, at volume 0.6 it needs about 12 more
        // steps.
        snd.bgm_state = 1;
        snd.bgm_req = 0;
    }

    public static void FeverBGMReq()
    {
        if( ProjManage.bgm_off != 0 ) return;
        snd.bgm_state = 1;
        snd.bgm_req = 1;
    }

    public static void BGMStopReq()
    {
        if( ProjManage.bgm_off != 0 ) return;
        // Acts at once instead of through the state machine, so there is no fade; the same holds
        // for BGMPlayReq below.
        snd.BGMStop();
    }

    public static void BGMPlayReq()
    {
        if( ProjManage.bgm_off != 0 ) return;
        snd.BGMReplay();
    }

    public static void PowerOfSea()
    {
        snd.power_of_sea.Play();
    }

    public static void PowerOfTheEarth()
    {
        snd.power_of_the_earth.Play();
    }

    public static void CoinShowerSe()
    {
        snd.coin_shower.Play();
    }

    public static void PowerOfLighting()
    {
        snd.pol_shot.Play();
    }

    public static void BonusCoinGetSe()
    {
        snd.bonus_prize_get.Play();
    }

    public static void BattleCallSe()
    {
        snd.btl_battle_call.Play();
    }

    public static void StartCallSe()
    {
        snd.btl_start_call.Play();
    }

    public static void YouWinCallSe()
    {
        snd.btl_youwin_call.Play();
    }

    public static void SoldierAttackSe()
    {
        snd.btl_soldier_attack.Play();
    }

    public static void KnightAttackSe()
    {
        snd.btl_knight_attack.Play();
    }

    public static void BishopAttackSe()
    {
        snd.btl_bishop_attack.Play();
    }

    public static void BraveAttackSe()
    {
        snd.btl_brave_attack.Play();
    }

    public static void AttackCritical()
    {
        snd.btl_attack_critical.Play();
    }

    public static void AttackEnd()
    {
        snd.btl_attack_end.Play();
    }

    public static void GodEndSe()
    {
        snd.btl_god_end.Play();
    }

    public static void GodRevivalSe()
    {
        snd.btl_god_revival.Play();
    }

    public static void HadesDamageSe()
    {
        snd.btl_hades_damage.Play();
    }

    public static void HadesEndSe()
    {
        snd.btl_hades_end.Play();
    }

    public static void HadesLaughSe()
    {
        snd.btl_hades_laugh.Play();
    }

    public static void HadesShortBreathedSe()
    {
        snd.btl_hades_short_breathed.Play();
    }

    public static void MedousaDamageSe()
    {
        snd.btl_medousa_damage.Play();
    }

    public static void MedousaEndSe()
    {
        snd.btl_medousa_end.Play();
    }

    public static void MedousaLaughSe()
    {
        snd.btl_medousa_laugh.Play();
    }

    public static void MedousaShortBreathedSe()
    {
        snd.btl_medousa_short_breathed.Play();
    }

    public static void DragonDamageSe()
    {
        snd.btl_dragon_damage.Play();
    }

    public static void DragonEndSe()
    {
        snd.btl_dragon_end.Play();
    }

    public static void DragonLaughSe()
    {
        snd.btl_dragon_laugh.Play();
    }

    public static void DragonShortBreathedSe()
    {
        snd.btl_dragon_short_breathed.Play();
    }

    public static void ApolonDamageSe()
    {
        snd.btl_apolon_damage.Play();
    }

    public static void ApolonEndSe()
    {
        snd.btl_apolon_end.Play();
    }

    public static void ApolonLaughSe()
    {
        snd.btl_apolon_laugh.Play();
    }

    public static void ApolonShortBreathedSe()
    {
        snd.btl_apolon_short_breathed.Play();
    }

    public static void ZeusDamageSe()
    {
        snd.btl_zeus_damage.Play();
    }
    
    public static void ZeusEndSe()
    {
        snd.btl_zeus_end.Play();
    }

    public static void ZeusLaughSe()
    {
        snd.btl_zeus_laugh.Play();
    }

    public static void ZeusShortBreathedSe()
    {
        snd.btl_zeus_short_breathed.Play();
    }

    #endregion

    #region instance methods
    /// <summary>
    /// Runs each physics step. State 1 fades the current track by 0.05 per step, so 20 steps from
    /// full volume; state 2 then switches bgm_no to the request and plays it looping at full
    /// volume. State 3 stops and advances to 4, which waits until something sets state 5 to replay.
    /// </summary>
    public virtual void BGMState()
    {
        AudioSource Source = null;

        // bgm_state 0 is idle, 1 fades, 2 starts the requested track, 3 stops, 4 has no case and
        // so stays as it is, and 5 replays the current track.
        switch (bgm_state)
        {
            case 0:
                break;
            case 1://fadeout
                // If BGMStop already set bgm_vol to 0, this step goes to -0.05 and the branch
                // below ends the fade on its first step.
                bgm_vol -= 0.05f;
                Source = GetBGMSource( bgm_no );
                // The volume is applied before the check, so the source reaches 0 before it stops.
                Source.volume = bgm_vol;
                if( bgm_vol <= 0 )
                {
                    bgm_vol = 0;
                    // Moves from 1 to 2, so the requested track starts on the next physics step,
                    // one step after the old one stops.
                    bgm_state++;
                    Source.Stop();
                }
                break;
            case 2:
                // The request is made current only here; until the fade ends, bgm_no still names
                // the old track, which is the one that fades out.
                bgm_no = bgm_req;
                Source = GetBGMSource( bgm_no );
                Source.Play();
                // loop is set on every start, so a track started here repeats whatever the
                // source's own setting is.
                Source.loop = true;
                // Both the field and the source are reset to 1, so the next fade starts from full
                // volume.
                bgm_vol = 1f;
                Source.volume = bgm_vol;
                // Back to idle; the new track keeps playing until another request arrives.
                bgm_state = 0;
                break;
            case 3://stop
                Source = GetBGMSource( bgm_no );
                bgm_vol = 0;
                // Moves from 3 to 4, which has no case, so the track stays stopped until bgm_state
                // is set to 5.
                bgm_state++;
                Source.Stop();
                break;
            case 5:
                // Replays bgm_no as it is, so the same track as before the stop starts over from
                // the beginning.
                Source = GetBGMSource( bgm_no );
                Source.Play();
                Source.loop = true;
                bgm_vol = 1f;
                Source.volume = bgm_vol;
                bgm_state = 0;
                break;
        }
    }

    /// <summary>
    /// Numbers 0 to 3 map to the four BGM sources; any other number returns null.
    /// </summary>
    public virtual AudioSource GetBGMSource( int no )
    {
        AudioSource Source = null;

        switch( no )
        {
            case 0: Source = bgm;break;
            case 1: Source = fever_bgm; break;
            case 2: Source = aporon_bgm; break;
            case 3: Source = zeus_bgm; break;
        }

        return Source;
    }

    /// <summary>
    /// Stops immediately without fading and leaves bgm_state unchanged, so a pending fade still
    /// continues.
    /// </summary>
    public virtual void BGMStop()
    {
        AudioSource Source = null;

        Source = GetBGMSource( bgm_no );
        // Zeroing the volume field means a later BGMReq finishes its fade in one step. It also
        // means a BGMPlayReq is needed to restore full volume.
        bgm_vol = 0;
        Source.Stop();
    }

    /// <summary>
    /// Restarts the current track at full volume without changing bgm_state.
    /// </summary>
    public virtual void BGMReplay()
    {
        AudioSource Source = null;

        Source = GetBGMSource( bgm_no );
        Source.Play();
        Source.loop = true;
        // Resets the fade volume as well, so if a fade is running it starts again from 1 instead
        // of continuing.
        bgm_vol = 1f;
        Source.volume = bgm_vol;
    }

    #endregion
}
