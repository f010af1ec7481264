/*
 * Plays the medal game automatically when use_bot is set. Start lays out fallback screen points.
 * Update toggles a stats display, which picks the time scale, and drains a shot cooldown. The
 * static GetShootPos returns where to fire: the leading kinematic PrizeMover, a wait marker, or
 * the next fallback point. The starting medal count it records is the baseline for the on-screen
 * and hourly differences.
 */
using UnityEngine;

public class BOT : MonoBehaviour {

    public bool use_bot = false;
    static public bool use;
    static public int bot_idx = 0;
    static public int bot_pos_max = 4;
    static public int def_mdl_num = -1;
    static public Vector3[] bot_shoot_pos;
    static public float bot_cooldown;
    static public bool bot_wait_flg;

    static public bool draw_flag = false;
    public GUIStyle gui_style;

    static public Camera cam;

    private double time_cnt;
    private double hour_cnt;
    private int hour_num;
    
    void Start () {
        use = use_bot;
        
        // Points start 10% of width left of centre and step 5% right; at width 1000 they are x =
        // 400, 450, 500, 550, all at 60% of height.
        float gap_x = Screen.width * 0.05f;
        float x = (Screen.width * 0.5f) - (gap_x*2);
        bot_shoot_pos = new Vector3[bot_pos_max];
        for( int i=0; i<bot_pos_max; i++ ){
            bot_shoot_pos[i] = new Vector3( x, Screen.height*0.6f, 0);
            x += gap_x;
        }

        gui_style = CommonObject.GetGUIStyle();
        
        cam = CommonObject.GetCamera();
        
        // Update replaces this with 5 or 1 on its first frame that passes the input check.
        if( use ) Time.timeScale = 10f;
        
        time_cnt = 0f;
        hour_cnt = 0f;
    }
    
    void OnGUI () {
        if( use == false )return;
        if( draw_flag == false )return;
        
        // Splits elapsed seconds: 3725 s gives h = 1, m = 62 - 60 = 2, s = 3725 - 3600 - 120 = 5.
        int h = (int)(time_cnt / 3600);
        int m = (int)(time_cnt/60 - (h*60));
        int s = (int)(time_cnt - (h*60*60) - (m*60));
        
        int diff = (Score.GetScore() - def_mdl_num);
        GUI.Label( new Rect(32, Screen.height*0.50f, Screen.width, Screen.height), "START MEDALS = " + def_mdl_num.ToString()
        + "\n" + "CURRENT MEDALS = " + Score.GetScore().ToString() + "\n" +
        "                  DIFF = " + diff.ToString() + "\n" + "USE = " + Score.GetUseMedalNum().ToString() + "\n" +
        "LOST = " + LostMedal.GetLostMedalNum().ToString() + "\n" +              
        "GET = " + Score.GetAddMedalNum().ToString() + "\n\n" +              
        "TIME : " + h.ToString() + " : " + m.ToString() + " : " + s.ToString()    ,gui_style );
    }
    
    void Update () {
        bool flg = true;
        if( use == false )return;
        if( ProjManage.CheckMainGameInput() == 0 )return;
        
        if( Input.GetButtonDown("Fire1") == true ){
            draw_flag = !(draw_flag==flg);
        }
        if( draw_flag == true ){
            Time.timeScale = 5f;
        }else{
            Time.timeScale = 1f;
        }
        
        time_cnt += Time.deltaTime;
        hour_cnt += Time.deltaTime;
        // Fires just past each hour of scaled time; subtracting 3600 keeps the overflow so later
        // hours stay aligned.
        if( (hour_cnt/3600) > 1f ){
            hour_cnt -= 3600f;
            hour_num   += 1;
            Debug.Log( hour_num + " Hour Status\n"
            + "Diff = " + (Score.GetScore() - def_mdl_num).ToString() + "\n"
            + "Use = " + Score.GetUseMedalNum().ToString() + "\n"
            + "Lost = " + LostMedal.GetLostMedalNum().ToString() + "\n"
            + "Get = " + Score.GetAddMedalNum().ToString() );
        }
        
        bot_cooldown -= Time.deltaTime;
        if( bot_cooldown < 0 ){
            bot_cooldown = 0;
        }
    }
    
    void FixedUpdate () {
       
    }
    
    static public Vector3 GetShootPos(){
        
        // Vector3.zero means no shot while the cooldown from StartCooldown is still running.
        if( bot_cooldown > 0 ){
            return Vector3.zero;
        }
        
        if( def_mdl_num == -1 ){
            def_mdl_num = Score.GetScore();
        }
        
        PrizeMover[] items = null;
        items = FindObjectsOfType( typeof(PrizeMover) ) as PrizeMover[];
        
        Vector3 vec = Vector3.zero;
        int idx = -1;
        int item_idx = 0;
        float max_x = -1000f;

        bool wait_f = false;
        // Only kinematic items count; among those with x in (-3, 3.5) the largest x wins, and any
        // in (-6, 3.5) makes the bot hold fire if none wins.
        foreach( PrizeMover item in items){
            if( item.rigidbody.isKinematic == true ){
                if( item.transform.position.x > -3.0f && item.transform.position.x <  3.5f ){
                    if( max_x < item.transform.position.x ){
                        max_x = item.transform.position.x;
                        idx = item_idx;
                    }
                }
                if( item.transform.position.x > -6.0f && item.transform.position.x <  3.5f ){
                    wait_f = true;
                }
            }
            item_idx += 1;
        }
        
        if( idx >= 0 ){
            Vector3 ret = cam.WorldToViewportPoint(items[idx].transform.position);
            ret.x = ret.x*Screen.width;
            ret.y = ret.y*Screen.height;
            StartCooldown();
            return ret;
        }
        
        // An x of 10000 marks a wait result, distinct from zero and the fallback points;
        // bot_wait_flg is set at 1 or fewer medals and cleared only at 20 or more.
        if( wait_f == true ){
            return new Vector3( 10000f, 0, 0 );
        }else if( bot_wait_flg == true ){
           if( (Score.GetScore()+Score.GetScoreBuy()) >= 20 ){
                bot_wait_flg = false;
            }    
            return new Vector3( 10000f, 0, 0 ); ;
        }else if( (Score.GetScore()+Score.GetScoreBuy()) <= 1 ){
            bot_wait_flg = true;
        }
        
        // Round robin over the fallback points: with bot_pos_max 4 the index runs 0, 1, 2, 3, 0.
        int ret_idx = bot_idx;
        bot_idx = (bot_idx+1)%bot_pos_max;
        StartCooldown();
        return bot_shoot_pos[ret_idx];
    }
    
    static public bool Use(){
        return use;
    }
    
    /// <summary>
    /// Rapid mode allows a shot every 0.1 s of game time, otherwise every 0.5 s.
    /// </summary>
    static public void StartCooldown(){
        if( ShootMedal.GetRapidFlag() == true ){
            bot_cooldown = 0.1f;
        }else{
            bot_cooldown = 0.5f;
        }
        
    }
        
    public void Main() {
    }
}
