/*
 * Two MonoBehaviours that show short-lived bonus pop-ups through immediate-mode GUI, both drawing
 * regions of the texture returned by CommonObject.GetTexture and both scaling pixel sizes by
 * DeviceInfo resolution factors. Bonus starts 1.5 times too large and transparent, shrinks to its
 * resting size while fading in, holds for 20 frames and then destroys its GameObject. Start begins
 * this at once through Play. BonusNumber makes its own NumberTex clone in Awake, is placed by
 * BonusMedal or BonusExp, eases upward by 10 scaled pixels and then destroys both the clone and
 * itself.
 */
using System;

[System.Serializable]
public class Bonus : UnityEngine.MonoBehaviour {
	UnityEngine.Texture bonus;
	int sx;
	int sy = 30;
	int size_x = 128;
	int size_y = 16;
	/// <summary>
	/// Resolution-scaled resting size captured in Start; the zoom in Update starts from 1.5 times
	/// this and eases back to it.
	/// </summary>
	int base_size_x;
	int base_size_y;
	float uv_sx = 0.5f;				// テクスチャのx位置
	float uv_sy = 0.1875f;				// テクスチャのy位置
	float uv_sizex = 0.5f;			// テクスチャの横サイズ
	float uv_sizey = 0.0625f;			// テクスチャの縦サイズ
	/// <summary>
	/// Only the alpha channel animates: it starts at 0 and climbs to 1 during the zoom.
	/// </summary>
	UnityEngine.Color tex_col;
	
	/// <summary>
	/// Unscaled left edge, multiplied by ResolutionWidth each time the position is rebuilt.
	/// </summary>
	int base_x = -20;
	int base_y;
	float jump_y;
	float jump_yvec;

  int tim;
  int effcalltim;
	
	/// <summary>
	/// Drawing happens only while this is 1; Play sets it.
	/// </summary>
	public int BonusFlg;
	/// <summary>
	/// 0 idle, 1 one-frame setup, 2 zoom and fade, 3 hold before destruction.
	/// </summary>
	public int NowState;

	// Use this for initialization
	public virtual void Start () {
		bonus = CommonObject.GetTexture();
		BonusFlg = 0;
		NowState = 0;
		tex_col.r = 1.0f;
		tex_col.g = 1.0f;
		tex_col.b = 1.0f;
		tex_col.a = 0;
		size_x = (int)(size_x * DeviceInfo.ResolutionWidth);
		size_y = (int)(size_y * DeviceInfo.ResolutionHeight);
		base_size_x = size_x;
		base_size_y = size_y;
		sx = (int)(base_x * DeviceInfo.ResolutionWidth);
		sy = (int)(152  * DeviceInfo.ResolutionWidth);
		// The pop-up animates as soon as it spawns, with no outside call needed.
		Play();
	}
	
	public virtual void OnGUI() {
		// Limited to Repaint so the texture is drawn once per GUI pass, not again on layout or
		// input events.
		if ( UnityEngine.Event.current.type == UnityEngine.EventType.Repaint &&
					BonusFlg == 1 ) {
			UnityEngine.Graphics.DrawTexture(
				new UnityEngine.Rect(sx, sy, size_x, size_y),
				bonus,
				new UnityEngine.Rect(uv_sx, uv_sy, uv_sizex, uv_sizey),
				0,
				0,
				0,
				0,
				tex_col	
			  );
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		switch(NowState) {
		case 0:
   		break;
		
		case 1:
			tim = 0;
			// Begin 50% oversized, for example a resting width of 128 becomes 192.
			size_x = (int)(base_size_x * 1.5f);
			size_y = (int)(base_size_y * 1.5f);
			tex_col.a = 0;
			++NowState;
			break;

		case 2:
			// Each frame closes a tenth of the remaining gap with truncation, for example 192 to
			// (int)185.6 = 185 when the rest is 128.
			size_x = (int)(size_x - ( size_x - base_size_x) / 10.0f);
			size_y = (int)(size_y - ( size_y - base_size_y) / 10.0f);
			// Alpha rises 0.01 per frame, so the fade and shrink last about 100 frames before
			// sizes and alpha are snapped to their final values.
			tex_col.a = tex_col.a + 0.01f;
			if ( tex_col.a >= 1.0f ) {
				size_x = base_size_x;
				size_y = base_size_y;
				tex_col.a = 1.0f;
				++NowState;
			}
			sx = (int)(base_x * DeviceInfo.ResolutionWidth);
			// Shift left by half the excess width so the enlarged image stays centred on its
			// resting rect, for example 64 px extra moves it 32 px left.
			sx = (int)(sx - ( size_x - base_size_x) / 2.0f);
			sy = (int)(152  * DeviceInfo.ResolutionWidth);
			sy = (int)(sy - ( size_y - base_size_y) / 2.0f);
			break;

		case 3:
			++tim;
			// After 20 frames fully shown, the pop-up removes its own GameObject.
			if ( tim >= 20 ) {
				NowState = 0;
				UnityEngine.Object.Destroy(this.gameObject);
			}
			break;
		}
	}
	
	/// <summary>
	/// Restarts the animation from the setup state and makes the texture visible.
	/// </summary>
	public virtual void Play()
	{
		BonusFlg = 1;
		NowState = 1;
	}
}

[System.Serializable]
public class BonusNumber : UnityEngine.MonoBehaviour
{

	/// <summary>
	/// Prefab cloned in Awake; each BonusNumber drives its own copy.
	/// </summary>
	public NumberTex num;
	UnityEngine.Texture plus;
	UnityEngine.Texture bonus;
	/// <summary>
	/// Clone owned by this object; it is a separate GameObject, so state 1 destroys it explicitly.
	/// </summary>
	NumberTex numtex;

	float base_x;
	float base_y;
	/// <summary>
	/// Rise target, set 10 scaled pixels above the starting base_y by BonusMedal or BonusExp.
	/// </summary>
	float next_y;
	int p_sx;						// 切り抜き位置
	int p_sy;						// 切り抜き位置
	int p_sizex = 16;				// テクスチャの横サイズ
	int p_sizey = 16;				// テクスチャの縦サイズ
	float p_uv_sx = 0.8125f;		// テクスチャのx位置
	float p_uv_sy = 0.78125f;		// テクスチャのy位置
	float p_uv_sizex = 0.03125f;	// テクスチャの横サイズ
	float p_uv_sizey = 0.03125f;	// テクスチャの縦サイズ

	float mb_uv_sx = 0.5f;		// テクスチャのx位置
	float mb_uv_sy = 0.75f;		// テクスチャのy位置
	float mb_uv_sizex = 0.03125f;	// テクスチャの横サイズ
	float mb_uv_sizey = 0.03125f;	// テクスチャの縦サイズ

	float eb_uv_sx = 0.5f;		// テクスチャのx位置
	float eb_uv_sy = 0.71875f;		// テクスチャのy位置
	float eb_uv_sizex = 0.03125f;	// テクスチャの横サイズ
	float eb_uv_sizey = 0.03125f;	// テクスチャの縦サイズ

	int put_type;
	int state;					// 状態

	public virtual void Awake () {
		plus = CommonObject.GetTexture();
		bonus = CommonObject.GetTexture();
		// Awake runs during Instantiate, so the clone exists before a caller can invoke BonusMedal
		// or BonusExp on the new object.
		numtex = (NumberTex)UnityEngine.Object.Instantiate(num, new UnityEngine.Vector3(0,0,0), UnityEngine.Quaternion.identity);
		put_type = 0;
		state = 0;
		p_sizex = (int)(p_sizex * DeviceInfo.ResolutionWidth);
		p_sizey = (int)(p_sizey * DeviceInfo.ResolutionHeight);
	}

	public virtual void OnGUI() {
		// Sets this component's GUI draw order relative to other OnGUI scripts.
		UnityEngine.GUI.depth = 5;
		
		if( UnityEngine.Event.current.type == UnityEngine.EventType.Repaint) {

			p_sx = (int)base_x;
			p_sy = (int)base_y;

			UnityEngine.Graphics.DrawTexture(   
				new UnityEngine.Rect( p_sx,
	                     p_sy,
	                     p_sizex,
	                     p_sizey
	                   ),
				plus,                 
	                 new UnityEngine.Rect( p_uv_sx,
	                         	p_uv_sy,
	                           		p_uv_sizex,
	                           		p_uv_sizey
	                        	)
				)
			;
	                          
			// The number is re-placed every repaint so it follows the rising base_y, 4 scaled
			// pixels right of the plus sign.
			numtex.SetPosition( (int)(base_x + 4 * DeviceInfo.ResolutionWidth), 
								(int)base_y
								);
		}
	}               

	public virtual void Update () {
		switch ( state ) {
			// 上に移動
		case 0:
			// Moves a tenth of the remaining distance each frame, for example 35 to 34 to 33.1
			// when the target is 25.
			base_y = base_y - ( (base_y - next_y) / 10.0f);
			// With a 10-pixel gap shrinking by 0.9 per frame, the gap drops to 0.1 after about 44
			// frames.
			if( base_y - next_y <= 0.1f) ++state;
			break;
		
			// 消滅
		case 1:
			UnityEngine.Object.Destroy(numtex.gameObject);
			UnityEngine.Object.Destroy(this.gameObject);
			break;
		}
	}

	public virtual void SetPutType(int t) {
		put_type = t;
	}
	
	/// <summary>
	/// Places the number near the top-left, at (40, 35) in scaled pixels.
	/// </summary>
	public virtual void BonusMedal(int n) {
		numtex.FirstInit(3, 1);
		numtex.LeftLayout();
		numtex.NumType(1);
		numtex.SetNumber(n);
		SetPutType(0);
		base_x = (float)40 * DeviceInfo.ResolutionWidth;
		base_y = (float)35 * DeviceInfo.ResolutionHeight;
		next_y = base_y - ((float)10 * DeviceInfo.ResolutionHeight);
		numtex.SetPosition( (int)(base_x + 4 * DeviceInfo.ResolutionWidth),
							(int)base_y
							);
	}

	/// <summary>
	/// Places the number 20 scaled pixels left of the screen centre, 20 down.
	/// </summary>
	public virtual void BonusExp(int n) {
		numtex.FirstInit(3, 1);
		numtex.LeftLayout();
		numtex.NumType(1);
		numtex.SetNumber(n);
		SetPutType(1);
		base_x = (float)UnityEngine.Screen.width / 2.0f - (20 * DeviceInfo.ResolutionWidth);
		base_y = (float)20 * DeviceInfo.ResolutionHeight;
		next_y = base_y - ((float)10 * DeviceInfo.ResolutionHeight);
		numtex.SetPosition( (int)(base_x + 4 * DeviceInfo.ResolutionWidth),
							(int)base_y
							);
	}

}
