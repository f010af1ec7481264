/// <summary>
/// Drives and draws one attacker sprite: it advances toward the enemy, triggers a hit, then tumbles
/// off screen, while type 4 plays a scripted strike instead. SetType must be called after creation,
/// because it sets size, speed, attack and sprite rects and moves state from 0 to 1. FixedUpdate
/// steps movement by state (1 move, 2 hit effect, 10 knocked away, 11 destroy) and animates frames,
/// and OnGUI draws using a GUI matrix translated to (sx, sy) and rotated by rot_z. Hits go through
/// BattleManage statics, and PeopleManage.Dead(no) is called when the sprite leaves.
/// </summary>
[System.Serializable]
public class BattlePeople : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture people_tex;
    public UnityEngine.Material people_mat;
    /// <summary>
    /// Sprite center in GUI pixels, where y grows downward; DrawFunc centers the sprite on this
    /// point.
    /// </summary>
    private float sx;
    private float sy;
    /// <summary>
    /// Base pixel size; the Set methods replace it with the value scaled by the DeviceInfo
    /// resolution factors.
    /// </summary>
    private int size_x = 16;
    private int size_y = 16;
    private float uv_x;
    /// <summary>
    /// Current source rect in normalized texture UV, rewritten every tick by the animation methods.
    /// </summary>
    private float uv_y = 0.71875f;
    private float uv_sizex = 0.03125f;
    private float uv_sizey = 0.03125f;
    /// <summary>
    /// Hit-effect source rect, pixel size and offset from the sprite center, drawn with the
    /// sprite's matrix.
    /// </summary>
    private float eff_uvx;
    private float eff_uvy;
    private float eff_uvsizex;
    private float eff_uvsizey;
    private int eff_sizex;
    private int eff_sizey;
    /// <summary>
    /// Rotation in degrees; rot_vec is added each tick while knocked away.
    /// </summary>
    private float rot_z;
    private float rot_vec;
    private float eff_x;
    private float eff_y;
    /// <summary>
    /// Nonzero selects Walk2 over Walk in TypeMove.
    /// </summary>
    private int irregular;
    private int people_type;
    /// <summary>
    /// Id handed back to PeopleManage.Dead.
    /// </summary>
    private int no;
    private int atk;
    public float vec_x;
    public float vec_y;
    /// <summary>
    /// 0 idle until SetType, 1 moving, 2 hit effect, 10 knocked away, 11 destroyed next tick.
    /// </summary>
    public int state;
    public int substate;
    /// <summary>
    /// A tick counter for walkers; for the hero it holds a pose index from 0 to 3 set by HeroAtk.
    /// </summary>
    public int anmtim;
    public int tim;
    /// <summary>
    /// Stays 0 until Start has fetched the texture, so nothing is drawn before that.
    /// </summary>
    private int put_flg;
    private int eff_flg;
    /// <summary>
    /// Set during the hero's strike to draw a flash at the top center of the screen.
    /// </summary>
    private int yusya_flash_flg;
    /// <summary>
    /// Each array is {u, v, width, height} in UV units; the two frames per type alternate.
    /// </summary>
    private float[] soldier_anm1 = new float[]{0.00f, 0.71875f, 0.03125f, 0.03125f};
    private float[] soldier_anm2 = new float[]{0.03125f, 0.71875f, 0.03125f, 0.03125f};
    private float[] knight_anm1 = new float[]{0.0625f, 0.6875f, 0.0625f, 0.0625f};
    private float[] knight_anm2 = new float[]{0.125f, 0.6875f, 0.0625f, 0.0625f};
    private float[] bishop_anm1 = new float[]{0.1875f, 0.6875f, 0.0625f, 0.0625f};
    private float[] bishop_anm2 = new float[]{0.25f, 0.6875f, 0.0625f, 0.0625f};
    private float[] hero_anm1 = new float[]{0.3125f, 0.6875f, 0.0625f, 0.0625f};
    private float[] hero_anm2 = new float[]{0.375f, 0.6875f, 0.0625f, 0.0625f};
    private float[] hero_anm3 = new float[]{0.4375f, 0.6875f, 0.0625f, 0.0625f};
    private float[] soldier_eff = new float[]{0f, 0.6875f, 0.03125f, 0.03125f};
    private float[] knight_eff = new float[]{0f, 0.5625f, 0.0625f, 0.0625f};
    private float[] bishop_eff = new float[]{0.0625f, 0.5625f, 0.0625f, 0.0625f};
    private float[] hero_eff = new float[]{0.125f, 0.5625f, 0.0625f, 0.0625f};
    private UnityEngine.Rect flash_uv = new UnityEngine.Rect(0.5f, 0, 0.5f, 0.25f);
    public virtual void Awake()
    {
        vec_x = 0;
        vec_y = 0;
        substate = 0;
        anmtim = 0;
        tim = 0;
        eff_x = 0;
        eff_y = 0;
        yusya_flash_flg = 0;
    }
    public virtual void Start()
    {
        people_tex = CommonObject.GetBattleTexture();
        people_mat = CommonObject.GetBattleMaterial();
        put_flg = 1;
        eff_flg = 0;
    }
    /// <summary>
    /// IMGUI calls OnGUI for several event types per frame, so drawing is limited to Repaint;
    /// GUI.depth orders it among other OnGUI drawers.
    /// </summary>
    public virtual void OnGUI()
    {
        UnityEngine.GUI.depth = 5;
        if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint && put_flg == 1 && ProjManage.CheckMainGameInput() != 0)
        {
            this.DrawFunc();
        }
    }
    public virtual void DrawFunc()
    {
        UnityEngine.Vector3 trs = new UnityEngine.Vector3(sx, sy, 0);
        UnityEngine.Quaternion rot = UnityEngine.Quaternion.Euler(0, 0, rot_z);
        UnityEngine.Vector3 scale = new UnityEngine.Vector3(1, 1, 1);
        if (yusya_flash_flg == 1)
        {
            trs = new UnityEngine.Vector3(0, 0, 0);
            rot = UnityEngine.Quaternion.Euler(0, 0, 0);
            UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(trs, rot, scale);
            // Example: a screen width of 1280 and ResolutionWidth 2 give flash_w 512 and flash_x
            // 640 - 256 = 384, which centers the flash.
            int flash_x = (int)(UnityEngine.Screen.width / 2f);
            int flash_y = 0;
            int flash_w = (int)(256 * DeviceInfo.ResolutionWidth);
            int flash_h = (int)(128 * DeviceInfo.ResolutionHeight);
            flash_x = (int)(flash_x - (flash_w / 2f));
            UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(flash_x, flash_y, flash_w, flash_h), people_tex, flash_uv, 0, 0, 0, 0, people_mat);
        }
        if (put_flg == 1)
        {
            trs = new UnityEngine.Vector3(sx, sy, 0);
            rot = UnityEngine.Quaternion.Euler(0, 0, rot_z);
            UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(trs, rot, scale);
            // The rect starts at minus half the size, so the sprite is centered on (sx, sy) and
            // rotates about its center.
            UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect((int)(-size_x / 2), (int)(-size_y / 2), size_x, size_y), people_tex, new UnityEngine.Rect(uv_x, uv_y, uv_sizex, uv_sizey), 0, 0, 0, 0, people_mat);
        }
        if (eff_flg == 1)
        {
            // No matrix is set here, so the effect reuses the sprite's translation and rotation
            // and follows it; its height is centered on eff_y.
            UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(eff_x, eff_y - (eff_sizey / 2), eff_sizex, eff_sizey), people_tex, new UnityEngine.Rect(eff_uvx, eff_uvy, eff_uvsizex, eff_uvsizey), 0, 0, 0, 0, people_mat);
        }
    }
    public virtual void FixedUpdate()
    {
        if (state == 0)
        {
        }
        else if (state == 1)
        {
            this.TypeMove();
        }
        else if (state == 2)
        {
            this.AtkEff();
        }
        else if (state == 10)
        {
            this.Dead();
        }
        else if (state == 11)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        // Runs in every state, including 0 and 11.
        this.TypeAnm();
    }
    public virtual void TypeMove()
    {
        if (people_type == 4)
        {
            this.HeroAtk();
        }
        else if (irregular == 0)
        {
            this.Walk();
        }
        else
        {
            this.Walk2();
        }
    }
    /// <summary>
    /// Stops while no enemy exists, so walkers wait in place between enemies. On reaching the
    /// attack line, the damage kind is queried only to pick a sound, and the damage itself is
    /// applied in AtkEff.
    /// </summary>
    public virtual void Walk()
    {
        if (BattleManage.CheckDead() != 0)
        {
            return;
        }
        sx += vec_x;
        if (BattleManage.CheckAtkArea(sx) != 0)
        {
            int kind = BattleManage.CheckEnemyDamage(atk);
            // Kind 3 plays AttackEnd, any other positive kind plays the critical sound, and 0
            // plays the per-type sound.
            if (kind == 3)
            {
                MedalSound.AttackEnd();
            }
            else if (kind >= 1)
            {
                MedalSound.AttackCritical();
            }
            else
            {
                if (people_type == 1)
                {
                    MedalSound.SoldierAttackSe();
                }
                else if (people_type == 2)
                {
                    MedalSound.KnightAttackSe();
                }
                else if (people_type == 3)
                {
                    MedalSound.BishopAttackSe();
                }
            }
            eff_flg = 1;
            ++state;
        }
    }
    /// <summary>
    /// The effect drifts 2.5 scaled pixels per tick for three ticks, then the damage lands and a
    /// random knockback begins: vec_x between -9 and -1, vec_y between -8 and 0 (upward), and spin
    /// between -60 and -30 degrees per tick.
    /// </summary>
    public virtual void AtkEff()
    {
        eff_x += 2.5f * DeviceInfo.ResolutionWidth;
        eff_y += 2.5f * DeviceInfo.ResolutionHeight;
        ++tim;
        if (tim >= 3)
        {
            eff_flg = 0;
            BattleManage.Damage(atk);
            vec_x = -1 - (UnityEngine.Random.value * 8);
            vec_y = -(UnityEngine.Random.value * 8);
            rot_vec = -30 - (UnityEngine.Random.value * 30);
            tim = 0;
            state = 10;
        }
    }
    public virtual void Walk2()
    {
        if (substate == 0)
        {
            return;
        }
        else if (substate == 1)
        {
        }
    }
    /// <summary>
    /// ax is the attack line, ax_p is 30 scaled pixels left of it where the strike lands, and ax_n
    /// is 48 to the right where the dash stops. Velocity is applied before each substate runs.
    /// </summary>
    public virtual void HeroAtk()
    {
        float ax = BattleManage.GetAtkArea();
        float ax_p = ax - (30 * DeviceInfo.ResolutionWidth);
        float ax_n = BattleManage.GetAtkArea() + (48 * DeviceInfo.ResolutionWidth);
        sx += vec_x;
        sy += vec_y;
        if (substate == 0)
        {
            UnityEngine.Debug.Log(sx);
            vec_x = 0;
            vec_y = 2 * DeviceInfo.ResolutionWidth;
            ++substate;
        }
        else if (substate == 1)
        {
            // Eases a fifth of the remaining distance per tick; from 100 pixels away it moves 20,
            // then 16, then 12.8. Meanwhile vec_y starts at 2, drops 0.275 scaled per tick and is
            // clamped at -1.8.
            sx += (ax - sx) / 5;
            if (!(sx < ax - 1))
            {
                UnityEngine.Debug.Log(sx);
                ++substate;
            }
            vec_y -= 0.275f * DeviceInfo.ResolutionHeight;
            if (!(vec_y > -1.8f))
            {
                vec_y = -1.8f;
            }
        }
        else if (substate == 2)
        {
            vec_y = 0;
            anmtim = 1;
            sx += (ax_p - sx) / 5;
            // Once it is within 1 pixel of ax_p, the strike lands; atk is 999999.
            if (!(sx > ax_p + 1))
            {
                MedalSound.BraveAttackSe();
                eff_flg = 1;
                yusya_flash_flg = 1;
                BattleManage.Damage(atk);
                ++substate;
            }
        }
        else if (substate == 3)
        {
            anmtim = 2;
            // Dashes right at 15 scaled pixels per tick and snaps to ax_n on arrival.
            vec_x = 15 * DeviceInfo.ResolutionWidth;
            if (!(sx < ax_n))
            {
                yusya_flash_flg = 0;
                eff_flg = 0;
                sx = ax_n;
                vec_x = 0;
                tim = 0;
                ++substate;
            }
        }
        else if (substate == 4)
        {
            anmtim = 3;
            tim++;
            // Holds the pose for 20 ticks before leaving.
            if (tim >= 20)
            {
                vec_x = 0;
                vec_y = 1.5f;
                ++substate;
            }
        }
        else if (substate == 5)
        {
            // Accelerates left and, after an initial downward drift from vec_y 1.5, upward until
            // it is off screen.
            vec_x -= 0.25f;
            vec_y -= 0.125f;
            if (sx < 0 || sy < 0 || sx >= UnityEngine.Screen.width || !(sy < UnityEngine.Screen.height))
            {
                PeopleManage.Dead(no);
                state = 11;
            }
        }
    }
    /// <summary>
    /// Knockback motion: vec_y gains 0.1 per tick, so the sprite rises and then falls, and it is
    /// destroyed the tick after it leaves the screen.
    /// </summary>
    public virtual void Dead()
    {
        sx += vec_x;
        sy += vec_y;
        vec_y += 0.1f;
        rot_z += rot_vec;
        if (sx < 0 || sy < 0 || sx >= UnityEngine.Screen.width || !(sy < UnityEngine.Screen.height))
        {
            PeopleManage.Dead(no);
            ++state;
        }
    }
    public virtual void ForceDelete()
    {
        PeopleManage.Dead(no);
        state = 11;
    }
    /// <summary>
    /// A type outside 1 to 4 leaves state at 0, so the sprite never moves.
    /// </summary>
    public virtual void SetType(int t, int n)
    {
        people_type = t;
        no = n;
        if (people_type == 1)
        {
            this.SetSoldier();
        }
        else if (people_type == 2)
        {
            this.SetKnight();
        }
        else if (people_type == 3)
        {
            this.SetBishop();
        }
        else if (people_type == 4)
        {
            this.SetHero();
        }
    }
    public virtual void SetSoldier()
    {
        atk = 1;
        size_x = 16;
        size_y = 16;
        size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
        size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
        // The sprite is placed 102 scaled pixels left of screen center, shifted by half its size
        // so that its top-left corner sits there. Example: a 960-wide screen at scale 1 gives sx =
        // 480 - 102 + 8 = 386.
        sx = UnityEngine.Screen.width / 2f;
        sx -= 102 * DeviceInfo.ResolutionWidth;
        sy = 76 * DeviceInfo.ResolutionHeight;
        sx += (int)(size_x / 2);
        sy += (int)(size_y / 2);
        vec_x = 0.5f * DeviceInfo.ResolutionWidth;
        uv_x = soldier_anm1[0];
        uv_y = soldier_anm1[1];
        uv_sizex = soldier_anm1[2];
        uv_sizey = soldier_anm1[3];
        eff_uvx = soldier_eff[0];
        eff_uvy = soldier_eff[1];
        eff_uvsizex = soldier_eff[2];
        eff_uvsizey = soldier_eff[3];
        eff_sizex = (int)(16 * DeviceInfo.ResolutionWidth);
        eff_sizey = (int)(16 * DeviceInfo.ResolutionHeight);
        eff_x = 8 * DeviceInfo.ResolutionWidth;
        eff_y = -28 * DeviceInfo.ResolutionHeight;
        state = 1;
    }
    public virtual void SetKnight()
    {
        atk = 2;
        size_x = 32;
        size_y = 32;
        size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
        size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
        sx = UnityEngine.Screen.width / 2f;
        sx -= 102 * DeviceInfo.ResolutionWidth;
        sy = 60 * DeviceInfo.ResolutionHeight;
        sx += (int)(size_x / 2);
        sy += (int)(size_y / 2);
        // The knight has atk 2 and a speed of 0.65; the soldier has atk 1 and 0.5, and the bishop
        // has atk 4 and 0.35, making it the slowest.
        vec_x = 0.65f * DeviceInfo.ResolutionWidth;
        uv_x = knight_anm1[0];
        uv_y = knight_anm1[1];
        uv_sizex = knight_anm1[2];
        uv_sizey = knight_anm1[3];
        eff_uvx = knight_eff[0];
        eff_uvy = knight_eff[1];
        eff_uvsizex = knight_eff[2];
        eff_uvsizey = knight_eff[3];
        eff_sizex = (int)(32 * DeviceInfo.ResolutionWidth);
        eff_sizey = (int)(32 * DeviceInfo.ResolutionHeight);
        eff_x = 8 * DeviceInfo.ResolutionWidth;
        eff_y = -28 * DeviceInfo.ResolutionHeight;
        state = 1;
    }
    public virtual void SetBishop()
    {
        atk = 4;
        size_x = 32;
        size_y = 32;
        size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
        size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
        sx = UnityEngine.Screen.width / 2f;
        sx -= 102 * DeviceInfo.ResolutionWidth;
        sy = 60 * DeviceInfo.ResolutionHeight;
        sx += (int)(size_x / 2);
        sy += (int)(size_y / 2);
        vec_x = 0.35f * DeviceInfo.ResolutionWidth;
        uv_x = bishop_anm1[0];
        uv_y = bishop_anm1[1];
        uv_sizex = bishop_anm1[2];
        uv_sizey = bishop_anm1[3];
        eff_uvx = bishop_eff[0];
        eff_uvy = bishop_eff[1];
        eff_uvsizex = bishop_eff[2];
        eff_uvsizey = bishop_eff[3];
        eff_sizex = (int)(32 * DeviceInfo.ResolutionWidth);
        eff_sizey = (int)(32 * DeviceInfo.ResolutionHeight);
        eff_x = 8 * DeviceInfo.ResolutionWidth;
        eff_y = -28 * DeviceInfo.ResolutionHeight;
        state = 1;
    }
    public virtual void SetHero()
    {
        atk = 999999;
        size_x = 48;
        size_y = 48;
        size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
        size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
        sx = UnityEngine.Screen.width / 2f;
        sx -= 102 * DeviceInfo.ResolutionWidth;
        sy = 40 * DeviceInfo.ResolutionHeight;
        sx += (int)(size_x / 2);
        sy += (int)(size_y / 2);
        // No speed is set here, so vec_x stays at the 0 set in Awake, and HeroAtk sets all hero
        // motion.
        uv_x = hero_anm1[0];
        uv_y = hero_anm1[1];
        uv_sizex = hero_anm1[2];
        uv_sizey = hero_anm1[3];
        eff_uvx = hero_eff[0];
        eff_uvy = hero_eff[1];
        eff_uvsizex = hero_eff[2];
        eff_uvsizey = hero_eff[3];
        eff_sizex = (int)(48 * DeviceInfo.ResolutionWidth);
        eff_sizey = (int)(48 * DeviceInfo.ResolutionHeight);
        eff_x = 0;
        eff_y = 0;
        state = 1;
    }
    public virtual void TypeAnm()
    {
        if (people_type == 0)
        {
            // Type 0 also animates as a soldier, although it never moves.
            this.SoldierAnm();
        }
        else if (people_type == 1)
        {
            this.SoldierAnm();
        }
        else if (people_type == 2)
        {
            this.KnightAnm();
        }
        else if (people_type == 3)
        {
            this.BishopAnm();
        }
        else if (people_type == 4)
        {
            this.HeroAnm();
        }
    }
    public virtual void SoldierAnm()
    {
        anmtim += 1;
        // Bit 4 of the counter switches every 16 ticks, so ticks 16 to 31 show frame 1 and ticks 0
        // to 15 and 32 to 47 show frame 2.
        if ((anmtim & 16) != 0)
        {
            uv_x = soldier_anm1[0];
            uv_y = soldier_anm1[1];
            uv_sizex = soldier_anm1[2];
            uv_sizey = soldier_anm1[3];
        }
        else
        {
            uv_x = soldier_anm2[0];
            uv_y = soldier_anm2[1];
            uv_sizex = soldier_anm2[2];
            uv_sizey = soldier_anm2[3];
        }
    }
    public virtual void KnightAnm()
    {
        anmtim += 1;
        if ((anmtim & 16) != 0)
        {
            uv_x = knight_anm1[0];
            uv_y = knight_anm1[1];
            uv_sizex = knight_anm1[2];
            uv_sizey = knight_anm1[3];
        }
        else
        {
            uv_x = knight_anm2[0];
            uv_y = knight_anm2[1];
            uv_sizex = knight_anm2[2];
            uv_sizey = knight_anm2[3];
        }
    }
    public virtual void BishopAnm()
    {
        anmtim += 1;
        if ((anmtim & 16) != 0)
        {
            uv_x = bishop_anm1[0];
            uv_y = bishop_anm1[1];
            uv_sizex = bishop_anm1[2];
            uv_sizey = bishop_anm1[3];
        }
        else
        {
            uv_x = bishop_anm2[0];
            uv_y = bishop_anm2[1];
            uv_sizex = bishop_anm2[2];
            uv_sizey = bishop_anm2[3];
        }
    }
    /// <summary>
    /// The pose index comes from HeroAtk; pose 3 reuses frame 3 with a negative UV width, which
    /// mirrors it horizontally.
    /// </summary>
    public virtual void HeroAnm()
    {
        if (anmtim == 0)
        {
            uv_x = hero_anm1[0];
            uv_y = hero_anm1[1];
            uv_sizex = hero_anm1[2];
            uv_sizey = hero_anm1[3];
        }
        else if (anmtim == 1)
        {
            uv_x = hero_anm2[0];
            uv_y = hero_anm2[1];
            uv_sizex = hero_anm2[2];
            uv_sizey = hero_anm2[3];
        }
        else if (anmtim == 2)
        {
            uv_x = hero_anm3[0];
            uv_y = hero_anm3[1];
            uv_sizex = hero_anm3[2];
            uv_sizey = hero_anm3[3];
        }
        else if (anmtim == 3)
        {
            uv_x = hero_anm3[0];
            uv_y = hero_anm3[1];
            uv_sizex = -hero_anm3[2];
            uv_sizey = hero_anm3[3];
        }
    }
    public virtual int GetPeopleType()
    {
        return people_type;
    }
    public virtual float GetXPos()
    {
        return sx;
    }
    public virtual float GetYPos()
    {
        return sy;
    }
    public virtual void SetXPos(float x)
    {
        sx = x;
    }
    public virtual void SetYPos(float y)
    {
        sy = y;
    }
    public virtual int CheckDead()
    {
        // Reports 1 only during the knockback state 10.
        return (state != 10) ? 0 : 1;
    }
}
