using UnityEngine;

/// <summary>
/// Icon of one level-up bonus, drawn beside the level while Exp has set its draw flag. Exp holds
/// one prefab per bonus, in the order the bonuses come round.
/// </summary>
[System.Serializable]
public class LevelUpBonusIcon : MonoBehaviour {

	//テクスチャ上の切り抜き（左上基準のピクセル）
	public Rect src_icon;
	//表示位置（画面中央からのx、上からのy、320x480基準）
	public Rect put_pos = new Rect( 40, 96, 24, 24 );

	Texture tex;
	Rect src_uv;
	Rect draw_pos;
	bool draw_flag;

	#region MonoBehaviour methods

	public virtual void OnGUI()
	{
		GUI.depth = 8;
		if ( Event.current.type == EventType.Repaint ) {
			if ( draw_flag && ProjManage.CheckMainGameInput() != 0 ) {
				Graphics.DrawTexture( draw_pos, tex, src_uv, 0, 0, 0, 0 );
			}
		}
	}

	#endregion

	#region instance methods

	/// <summary>
	/// Called by Exp right after the icon is made; the icon stays hidden until SetDrawFlag.
	/// </summary>
	public virtual void Setup()
	{
		tex = CommonObject.GetTexture();
		src_uv = Util.ConvLT2LB( src_icon, tex );
		draw_pos = new Rect(
			Screen.width / 2.0f + put_pos.x * DeviceInfo.ResolutionWidth,
			put_pos.y * DeviceInfo.ResolutionHeight,
			put_pos.width * DeviceInfo.ResolutionWidth,
			put_pos.height * DeviceInfo.ResolutionWidth );
		draw_flag = false;
	}

	public virtual void SetDrawFlag( bool flag )
	{
		draw_flag = flag;
	}

	#endregion
}
