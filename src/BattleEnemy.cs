/*
 * Drives one battle enemy sprite. SetType picks the enemy kind, computes its HP and sets the first
 * sprite cell, and EnemyStart begins a fade-in; after that, Damage lowers hp and switches the
 * state machine that Update advances once per frame. Update runs the hit shake and blink, then the
 * death shake, fade-out and destroy sequence, then the low-HP red pulse, a sound cooldown and
 * ChangeAnm, which swaps between three sprite cells by HP stage and plays laugh or breathing
 * sounds. OnGUI draws the current cell with the tint these steps write into tex_col. Because tim,
 * sx and tex_col are shared by several steps, their order inside Update matters.
 */
using UnityEngine;

[System.Serializable]
public class BattleEnemy : MonoBehaviour {


	public Texture enemy_tex;
	public Material enemy_mat;

	/// <summary>
	/// Rest x position set in Awake; both shakes place sx relative to it, and the hit reaction
	/// snaps sx back to it.
	/// </summary>
	int base_x;
	int base_y;
	int sx;
	int sy;
	int size_x=128;
	int size_y=128;
	float uv_x=0;
	float uv_y=0.75f;
	float uv_sizex=0.25f;
	float uv_sizey=0.25f;
	/// <summary>
	/// Tint passed to DrawTexture: 0.5 grey is the resting value restored after every effect, white
	/// is the hit flash, and alpha drives the fade-in and fade-out.
	/// </summary>
	Color tex_col;
	int enemy_type;
	int hpmax;
	int hp;
	int dead;
	/// <summary>
	/// 0 idle, 1 hit reaction for 10 frames then 2 (idle again), 5 to 9 the death sequence, 20 the
	/// fade-in; Damage and EnemyStart set it from outside Update.
	/// </summary>
	int state;
	int tim;
	float colortim;
	int blink_tim;
	float dead_shake;
	int put_flg;
	int snd_damage_tim;
	/// <summary>
	/// Frame countdown shared by the laugh and short-breath sounds; each Exe method decrements it
	/// once per call.
	/// </summary>
	int snd_laugh_tim;
	/// <summary>
	/// Indexed by enemy_type 0 to 5; type 5 has type 4's HP, as it has its sprite.
	/// </summary>
	int[] basehp = {180,300,420,540,660,660};
	/// <summary>
	/// Used in place of basehp when ProjManage.debug is nonzero.
	/// </summary>
	int[] debug_basehp = {10,10,10,10,10,10};
	/// <summary>
	/// Per-frame flag for the hit blink: 1 keeps the grey tint, 0 flashes white.
	/// </summary>
	int[] blink_tbl = {
		0,0,1,0,0
		,1,0,0,1,0
		,1,0,1};
	/// <summary>
	/// Each entry is {u, v, width, height} in texture fractions, one quarter-size cell; anm1 is
	/// shown above the 70% HP line, anm2 down to the 20% line, anm3 at or below it.
	/// </summary>
	float[] hadesu_anm1 = {0,0.5f,0.25f,0.25f};
	float[] hadesu_anm2 = {0.25f,0.5f,0.25f,0.25f};
	float[] hadesu_anm3 = {0.5f,0.5f,0.25f,0.25f};
	float[] medu_anm1 = 	{0,0.25f,0.25f,0.25f};
	float[] medu_anm2 = 	{0.25f,0.25f,0.25f,0.25f};
	float[] medu_anm3 = 	{0.5f,0.25f,0.25f,0.25f};
	float[] doragon_anm1 = {0.75f,0.75f,0.25f,0.25f};
	float[] doragon_anm2 = {0.75f,0.5f,0.25f,0.25f};
	float[] doragon_anm3 = {0.75f,0.25f,0.25f,0.25f};
	float[] aporon_anm1 =  	{0,0,0.25f,0.25f};
	float[] aporon_anm2 =  	{0.25f,0,0.25f,0.25f};
	float[] aporon_anm3 =  	{0.5f,0,0.25f,0.25f};
	float[] raijin_anm1 =  	{0,0.75f,0.25f,0.25f};
	float[] raijin_anm2 =  	{0.25f,0.75f,0.25f,0.25f};
	float[] raijin_anm3 =  	{0.5f,0.75f,0.25f,0.25f};
	
	// Use this for initialization
	
	public virtual void  Awake (){
		// Horizontal centre minus 32 resolution-scaled units; base_x keeps it as the rest
		// position.
		sx = Screen.width / 2;
		sx = (int)(sx - 32 *DeviceInfo.ResolutionWidth);
		base_x = sx;
		state = 0;
		tex_col.r = 0.5f;
		tex_col.g = 0.5f;
		tex_col.b = 0.5f;
		tex_col.a = 1.0f;
		// The first laugh comes after about 200 to 456 LaughExe calls.
		snd_laugh_tim = (int)(200 + Random.value * 256);
		snd_damage_tim = 0;
	}
	
	public virtual void  Start (){		
		enemy_tex = CommonObject.GetEnemyTexture();
		enemy_mat = CommonObject.GetEnemyMaterial();
		put_flg = 1;
		dead = 0;
		dead_shake = 0;
	
		colortim = 0;
	}
	
	public virtual void  OnGUI (){		

		// A lower GUI.depth is drawn on top, so BattleFrame at depth 15 is drawn over this sprite.
		GUI.depth = 17;
		if(Event.current.type.Equals(EventType.Repaint)){
			if (put_flg == 1) {
				if (ProjManage.CheckMainGameInput() != 0)
					Graphics.DrawTexture(new Rect(sx, sy, size_x, size_y), enemy_tex, new Rect(uv_x, uv_y, uv_sizex, uv_sizey), 0, 0, 0, 0, tex_col, null);
			}
		}
	}
	/// <summary>
	/// Every timer here counts frames, except ColorTimer, which uses Time.deltaTime; ColorTimer
	/// runs after the switch, so its tint wins over the state's tint in the same frame.
	/// </summary>
	public virtual void Update()
	{
		switch (state) {
			case 0:
				break;
			case 1:
				// DmgShake runs before tim increments, so it sees tim 0 to 9 and stays inside
				// blink_tbl.
				DmgShake ();
				tim ++;
				// After 10 frames the sprite returns to base_x with the resting tint, and state
				// becomes 2, which does nothing until the next Damage.
				if (tim >= 10) {
					sx = base_x;
					tex_col.r = 0.5f;
					tex_col.g = 0.5f;
					tex_col.b = 0.5f;
					tex_col.a = 1.0f;
					put_flg = 1;
					state ++;
				}
				break;
			case 2:
			case 3:
			case 4:
				break;
			case 5:		// hpがなくなったら
				// Runs for a single frame. Setting 999 pushes the next laugh or breathing sound
				// past the rest of the death sequence (40 shake frames plus about 40 fade frames),
				// and the end sounds play once.
				tim = 0;
				snd_laugh_tim = 999;
				state ++;
				DeadSe ();
				MedalSound.GodEndSe ();
				break;
			case 6:
				DeadShake ();
				tim ++;
				if (tim >= 40) {
					state ++;
				}
				break;
			case 7:
				DeadShake ();
				tim ++;
				// Alpha drops by 0.025 per frame, so a value of 1.0 fades out in about 40 frames
				// while the shake continues.
				tex_col.a -= 0.025f;
				if (tex_col.a <= 0) {
					state ++;
				}
				break;
			case 8:
				// BattleManage is told once, one frame before state 9 destroys the GameObject.
				BattleManage.Dead ();
				state ++;
				break;
			case 9:
				Destroy (this.gameObject);
				break;
			case 20:
				// Entered through EnemyStart with alpha 0; adding 0.05 per frame reaches 1 after
				// about 20 frames, then the battle start popup is triggered and the enemy goes
				// idle.
				tex_col.a += 0.05f;
				if (tex_col.a >= 1) {
					BattlePopup.BattleStart ();
					state = 0;
				}
				break;
			}
		
		ColorTimer ();
		snd_damage_tim --;
		if (snd_damage_tim <= 0) {
			snd_damage_tim = 0;
		}
		ChangeAnm ();
	}
		
	/// <summary>
	/// HP = base × (1 + 0.2 × EnemyLevel) × (1 + 0.2 × clamp(EnemyLevel − 1, 0, 3)), capped at
	/// 20000. For example, type 1 at level 2 gives 300 + 300 × 0.4 = 420, and with factor 1.2 the
	/// result is 504.
	/// </summary>
	public virtual int CalcHp ()
	{
		int num=0;
		float factor;
		
		factor = BattleManage.EnemyLevel - 1;
		if (factor < 0) factor = 0;
		else if (factor > 3) factor = 3;
		factor =  1.0f+factor*0.2f;
		
		if (ProjManage.debug != 0) {
			num = (int)(debug_basehp [enemy_type] + debug_basehp [enemy_type] * (BattleManage.EnemyLevel * 0.2f));
		} else {
			num = (int)(basehp [enemy_type] + basehp [enemy_type] * (BattleManage.EnemyLevel * 0.2f));
		}
		num = (int)(num * factor);
		if (num >= 20000) num = 20000;
		
		return num;
	}
	/// <summary>
	/// Pulses the tint between red (1, 0.5, 0.5) and grey once hp is at or below hpmax / 100 * 3.
	/// It is skipped while dead or during the hit blink. With integer division, hpmax 300 gives 9,
	/// and any hpmax under 100 gives 0, so the pulse never shows.
	/// </summary>
	public virtual void ColorTimer ()
	{
		if (hp <= 0)
			return;
		if (state == 1)
			return;
		if (hp > hpmax / 100 * 3)
			return;
		colortim += Time.deltaTime;
		int i = Mathf.FloorToInt (colortim * 10);
		Vector3 p1 = new Vector3 (1.0f, 0.5f, 0.5f);
		Vector3 p3 = new Vector3 (0.5f, 0.5f, 0.5f);
		Vector3 returnVal = new Vector3 ();
		float s = 0;
		// s ramps from 0 to 1 every 0.4 s, and bit 2 of i flips at the same moments, so one 0.4 s
		// window blends red to grey and the next blends back.
		s = (((((colortim * 10) % 4)) / 4));
		if ((i & 0x04)!=0) {
			
			returnVal = Util.SmoothHermite (p1, new Vector3 (0.5f, 0.5f, 0.5f), p3, new Vector3 (0.5f, 0.5f, 0.5f), s);
			tex_col.r = returnVal.x;
			tex_col.g = returnVal.y;
			tex_col.b = returnVal.z;
			tex_col.a = 1.0f;
		} else {
			returnVal = Util.SmoothHermite (p3, new Vector3 (0.5f, 0.5f, 0.5f), p1, new Vector3 (0.5f, 0.5f, 0.5f), s);
			tex_col.r = returnVal.x;
			tex_col.g = returnVal.y;
			tex_col.b = returnVal.z;
			tex_col.a = 1.0f;
		}
		
	}
	
	
	/// <summary>
	/// A killing hit clamps hp at 0 and starts the death sequence in state 5. Any other hit
	/// restarts the 10-frame hit reaction, even one already running, and asks for a damage sound
	/// subject to its cooldown.
	/// </summary>
	public virtual void  Damage (int dmg){

		hp -= dmg;
		if(hp <= 0){
			hp = 0;
			dead = 1;
			state = 5;
		}else{
			tim = 0;
			blink_tim = 0;
			state = 1;
			DamageSeExe();
		}
	}
	
	/// <summary>
	/// On odd tim the sprite sits 0 to 5 pixels right of base_x (0.5 plus up to 5, truncated); on
	/// even tim it sits at base_x, so it jitters every other frame.
	/// </summary>
	public virtual void DmgShake  (){

		if(((tim & 1)) != 0){
			sx = (int)(base_x + (0.5f+Random.value*5));
		}else{
			sx = base_x;
		}
		if(blink_tbl[tim] == 1){
			tex_col.r = 0.5f;
			tex_col.g = 0.5f;
			tex_col.b = 0.5f;
			tex_col.a = 1.0f;
		}else{
			tex_col.r = 1.0f;
			tex_col.g = 1.0f;
			tex_col.b = 1.0f;
			tex_col.a = 1.0f;
		}
	}
		
	/// <summary>
	/// Amplitude grows by 0.05 per frame up to 5, reached after 100 frames. The sprite alternates
	/// left and right of base_x on each frame, with up to 0.3 of extra jitter, scaled by the
	/// resolution factor.
	/// </summary>
	public virtual void DeadShake  (){

		dead_shake += 0.05f;
		if(dead_shake >= 5){
			dead_shake = 5;
		}
		if(((tim & 1)) != 0){
			sx = (int)(base_x + (dead_shake + Random.value * 0.3f) * DeviceInfo.ResolutionWidth);
		}else{
			sx = (int)(base_x - (dead_shake + Random.value * 0.3f) * DeviceInfo.ResolutionWidth);
		}
	}

	public virtual int GetDeadFlg (){		
		return dead;
	}
	
	/// <summary>
	/// t indexes basehp, so it must be 0 to 5. hpmax is taken after the optional
	/// ProjManage.enemy_hp override, so in that mode the HP stages are relative to 30.
	/// </summary>
	public virtual void SetType (int t,int lev){

		enemy_type = t;
		hp = CalcHp();
		if(ProjManage.enemy_hp == 1){
			hp = 30;
		}
		hpmax = hp;
		switch(t){
		case 0:
			SetHadesu();		
			break;
		case 1:	
			SetMedu();
			break;
		case 2:
			SetDoragon();		
			break;
		case 3:
			SetAporon();		
			break;
		case 4:
			SetRaijin();		
			break;
		case 5:
			SetRaijin();		
			break;
		}
	}
	
	public virtual void ChangeAnm ()
	{
		switch (enemy_type) {
			case 0:
				Hadesu_AnmChange ();		
				break;
			case 1:	
				Medu_AnmChange ();
				break;
			case 2:
				Doragon_AnmChange ();		
				break;
			case 3:
				Aporon_AnmChange ();		
				break;
			case 4:
				Raijin_AnmChange ();		
				break;
			case 5:
				Raijin_AnmChange ();		
				break;
		}
	}
	
	
	public virtual void SetHadesu (){

		uv_x = hadesu_anm1[0];
		uv_y = hadesu_anm1[1];
		uv_sizex = hadesu_anm1[2];
		uv_sizey = hadesu_anm1[3];
		size_x = 128;
		size_y = 128;
		size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
		size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
	}
	
	/// <summary>
	/// Called every frame through ChangeAnm, so LaughExe or ShortBreathedExe ticks once per frame
	/// while its stage lasts. The lines use integer division: hpmax 300 puts the 20% line at 60 and
	/// the 70% line at 210, and the other four AnmChange methods use the same cut points.
	/// </summary>
	public virtual void Hadesu_AnmChange (){

		if(hp <= (hpmax / 10 * 2)){
			uv_x = hadesu_anm3[0];
			uv_y = hadesu_anm3[1];
			uv_sizex = hadesu_anm3[2];
			uv_sizey = hadesu_anm3[3];
			ShortBreathedExe();
		}else if(hp <= (hpmax / 10 * 7)){
			uv_x = hadesu_anm2[0];
			uv_y = hadesu_anm2[1];
			uv_sizex = hadesu_anm2[2];
			uv_sizey = hadesu_anm2[3];
		}else{
			uv_x = hadesu_anm1[0];
			uv_y = hadesu_anm1[1];
			uv_sizex = hadesu_anm1[2];
			uv_sizey = hadesu_anm1[3];
			LaughExe();
		}
	}
	
	public virtual void SetMedu (){

		uv_x = medu_anm1[0];
		uv_y = medu_anm1[1];
		uv_sizex = medu_anm1[2];
		uv_sizey = medu_anm1[3];
		size_x = 128;
		size_y = 128;
		size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
		size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
	}
	
	public virtual void Medu_AnmChange (){

		if(hp <= (hpmax / 10 * 2)){
			uv_x = medu_anm3[0];
			uv_y = medu_anm3[1];
			uv_sizex = medu_anm3[2];
			uv_sizey = medu_anm3[3];
			ShortBreathedExe();
		}else if(hp <= (hpmax /10 * 7)){
			uv_x = medu_anm2[0];
			uv_y = medu_anm2[1];
			uv_sizex = medu_anm2[2];
			uv_sizey = medu_anm2[3];
		}else{
			uv_x = medu_anm1[0];
			uv_y = medu_anm1[1];
			uv_sizex = medu_anm1[2];
			uv_sizey = medu_anm1[3];
			LaughExe();
		}		
	}
	public virtual void SetDoragon (){

		size_x = 128;
		size_y = 128;
		uv_x = doragon_anm1[0];
		uv_y = doragon_anm1[1];
		uv_sizex = doragon_anm1[2];
		uv_sizey = doragon_anm1[3];
		size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
		size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
	}
	
	public virtual void Doragon_AnmChange (){

		if(hp <= (hpmax / 10 * 2)){
			uv_x = doragon_anm3[0];
			uv_y = doragon_anm3[1];
			uv_sizex = doragon_anm3[2];
			uv_sizey = doragon_anm3[3];
			ShortBreathedExe();
		}else if(hp <= (hpmax / 10 * 7)){
			uv_x = doragon_anm2[0];
			uv_y = doragon_anm2[1];
			uv_sizex = doragon_anm2[2];
			uv_sizey = doragon_anm2[3];
		}else{
			uv_x = doragon_anm1[0];
			uv_y = doragon_anm1[1];
			uv_sizex = doragon_anm1[2];
			uv_sizey = doragon_anm1[3];
			LaughExe();
		}	
	}
	public virtual void SetAporon (){
		uv_x = aporon_anm1[0];
		uv_y = aporon_anm1[1];
		uv_sizex = aporon_anm1[2];
		uv_sizey = aporon_anm1[3];
		size_x = 128;
		size_y = 128;
		size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
		size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
	}
	

	
	public virtual void Aporon_AnmChange (){
		if(hp <= (hpmax / 10 * 2)){
			uv_x = aporon_anm3[0];
			uv_y = aporon_anm3[1];
			uv_sizex = aporon_anm3[2];
			uv_sizey = aporon_anm3[3];
			ShortBreathedExe();
		}else if(hp <= (hpmax / 10 * 7)){
			uv_x = aporon_anm2[0];
			uv_y = aporon_anm2[1];
			uv_sizex = aporon_anm2[2];
			uv_sizey = aporon_anm2[3];
		}else{
			uv_x = aporon_anm1[0];
			uv_y = aporon_anm1[1];
			uv_sizex = aporon_anm1[2];
			uv_sizey = aporon_anm1[3];
			LaughExe();
		}
		
	}
	
	public virtual void SetRaijin (){

		uv_x = raijin_anm1[0];
		uv_y = raijin_anm1[1];
		uv_sizex = raijin_anm1[2];
		uv_sizey = raijin_anm1[3];
		size_x = 128;
		size_y = 128;
		size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
		size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
	}
	
	public virtual void Raijin_AnmChange (){

		if(hp <= (hpmax / 10 * 2)){
			uv_x = raijin_anm3[0];
			uv_y = raijin_anm3[1];
			uv_sizex = raijin_anm3[2];
			uv_sizey = raijin_anm3[3];
			ShortBreathedExe();
		}else if(hp <= (hpmax / 10 * 7)){
			uv_x = raijin_anm2[0];
			uv_y = raijin_anm2[1];
			uv_sizex = raijin_anm2[2];
			uv_sizey = raijin_anm2[3];
		}else{
			uv_x = raijin_anm1[0];
			uv_y = raijin_anm1[1];
			uv_sizex = raijin_anm1[2];
			uv_sizey = raijin_anm1[3];
			LaughExe();
		}
	}
		
	/// <summary>
	/// Starts the fade-in that state 20 handles; alpha 0 hides the sprite until Update raises it.
	/// </summary>
	public virtual void EnemyStart (){


		state = 20;
		tex_col.a = 0;
	}
	
	/// <summary>
	/// Built from the current sx, so the result moves with any shake in progress.
	/// </summary>
	public virtual float GetAtkArea (){
		float x=0;
		switch(enemy_type){
			case 0:	x = sx + (42 * DeviceInfo.ResolutionWidth);		break;
			case 1: x = sx + (42 * DeviceInfo.ResolutionWidth);		break;
			case 2:	x = sx + (42 * DeviceInfo.ResolutionWidth);     break;
			case 3:	x = sx + (52 * DeviceInfo.ResolutionWidth);		break;
			case 4:	x = sx + (42 * DeviceInfo.ResolutionWidth);		break;
		}
		return x;
	}
	
	/// <summary>
	/// Plays at most once per 240 Update frames, and each sound played also delays the next laugh
	/// or breath by 20 frames.
	/// </summary>
	public virtual void DamageSeExe (){

		if(snd_damage_tim <= 0){
			DamageSe();
			snd_damage_tim = 240;
			snd_laugh_tim += 20;
		}
	}
	

	public virtual void DamageSe(){
		switch(enemy_type){
		case 0:	MedalSound.HadesDamageSe();break;
		case 1:	MedalSound.MedousaDamageSe();break;
		case 2:	MedalSound.DragonDamageSe();break;
		case 3:	MedalSound.ApolonDamageSe();break;
		case 4:	MedalSound.ZeusDamageSe();break;
		}
	
	}
	
	/// <summary>
	/// After a laugh fires, the next one waits 640 to 1664 calls.
	/// </summary>
	public virtual void LaughExe(){
		snd_laugh_tim--;
		if(snd_laugh_tim <= 0){
			LaughSe();
			snd_laugh_tim =(int)(640 + Random.value*1024);
		}
	}	
	
	public virtual void LaughSe(){
		switch(enemy_type){
		case 0:	MedalSound.HadesLaughSe();break;
		case 1:	MedalSound.MedousaLaughSe();break;
		case 2:	MedalSound.DragonLaughSe();break;
		case 3:	MedalSound.ApolonLaughSe();break;
		case 4:	MedalSound.ZeusLaughSe();break;
		}
	}
	/// <summary>
	/// Shares its countdown with LaughExe, so a change of HP stage carries the remaining count
	/// over; after a breath fires, the next one waits 480 to 1120 calls.
	/// </summary>
	public virtual void ShortBreathedExe(){
		snd_laugh_tim--;
		if(snd_laugh_tim <= 0){
			ShortBreathedSe();
			snd_laugh_tim =(int)(480 + Random.value*640);
		}
	}
	
	public virtual void ShortBreathedSe(){
		switch(enemy_type){
		case 0:	MedalSound.HadesShortBreathedSe();break;
		case 1:	MedalSound.MedousaShortBreathedSe();break;
		case 2:	MedalSound.DragonShortBreathedSe();break;
		case 3:	MedalSound.ApolonShortBreathedSe();break;
		case 4:	MedalSound.ZeusShortBreathedSe();break;
		}
	}
	
	public virtual void DeadSe(){
		switch(enemy_type){
		case 0:	MedalSound.HadesEndSe();break;
		case 1:	MedalSound.MedousaEndSe();break;
		case 2:	MedalSound.DragonEndSe();break;
		case 3:	MedalSound.ApolonEndSe();break;
		case 4:	MedalSound.ZeusEndSe();break;
		}
	}
	
	public virtual void SetHp(int val){

		hp = val;
	}
	
	public virtual int GetHp(){
		return hp;
	}
	
	public virtual void SetHpMax(int val){

		hpmax = val;
	}
	
	public virtual int GetHpMax(){		
		return hpmax;
	}
	
	/// <summary>
	/// Predicts what dmg would do without changing hp: 3 if it kills, 2 if it crosses the 20% line,
	/// 1 if it crosses the 70% line, else 0. The checks run in that order, so a hit crossing both
	/// lines returns 2. For example, hpmax 300, hp 250 and dmg 50 give 200 ≤ 210 and 250 &gt; 210,
	/// so the result is 1.
	/// </summary>
	public virtual int CheckDamage(int dmg){
		int num=hp;
		num -= dmg;
		if(num <= 0){
			return 3;
		}else if(num <= (hpmax/10*2) && hp > (hpmax/10*2)){
			return 2;
		}else if(num <= (hpmax/10*7) && hp > (hpmax/10*7)){
			return 1;
		}
		return 0;
	}

	public virtual void  Main (){}

}
