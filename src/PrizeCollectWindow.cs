using UnityEngine;

/// <summary>
/// Window of the prizes collected by category: one row per ePrize with its set level. Opened when
/// a category completes, with the cursor (drawn by SellectArrow) on that category and its bonus
/// text below the rows. Game input stays off while it is open; a tap closes it.
/// </summary>
[System.Serializable]
public class PrizeCollectWindow : MonoBehaviour {

	[System.NonSerialized]
	public static bool open_flg;
	[System.NonSerialized]
	public static int focus;
	[System.NonSerialized]
	public static string bonus_text = string.Empty;

	static string[] name_en = { "Helm", "Bracelet", "Armor", "Shield", "Sword", "Hammer", "Boots" };
	static string[] name_jp = { "カブト", "ブレスレット", "ヨロイ", "シールド", "ソード", "ハンマー", "ブーツ" };

	// 行の位置（320x480基準）
	static float row_x = 96;
	static float row_y = 100;
	static float row_h = 36;

	Texture tex;
	Rect back_uv = new Rect( 0.625f, 0.46875f, 0.25f, 0.03125f );
	GUIStyle gui_style;

	#region MonoBehaviour methods

	public virtual void Awake()
	{
		open_flg = false;
	}

	public virtual void Start()
	{
		tex = CommonObject.GetTexture();
		gui_style = CommonObject.GetGUIStyle();
	}

	public virtual void OnGUI()
	{
		if( !open_flg ) return;

		GUI.depth = 5;
		if ( Event.current.type == EventType.Repaint ) {
			Graphics.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height ), tex, back_uv, 0, 0, 0, 0 );

			gui_style.alignment = TextAnchor.UpperCenter;
			GUI.Label( new Rect( 0, 60 * DeviceInfo.ResolutionHeight, Screen.width, 32 * DeviceInfo.ResolutionHeight ),
				SelectText_Language( "プライズコレクション", "Prize Collection" ), gui_style );

			gui_style.alignment = TextAnchor.UpperLeft;
			for ( int i = 0; i < name_en.Length; i++ ) {
				string row_text = SelectText_Language( name_jp[i], name_en[i] ) + "  Lv." +
					PrizeManage.CheckPrizeEffectNum( i ) + " / " + PrizeManage.GetPrizeLevelMax();
				GUI.Label( new Rect( row_x * DeviceInfo.ResolutionWidth, (row_y + i * row_h) * DeviceInfo.ResolutionHeight,
					Screen.width, row_h * DeviceInfo.ResolutionHeight ), row_text, gui_style );
			}

			gui_style.alignment = TextAnchor.UpperCenter;
			GUI.Label( new Rect( 0, (row_y + name_en.Length * row_h + 8) * DeviceInfo.ResolutionHeight,
				Screen.width, 64 * DeviceInfo.ResolutionHeight ), bonus_text, gui_style );
			// 共有スタイルなので左上に戻す
			gui_style.alignment = TextAnchor.UpperLeft;
		}
	}

	/// <summary>
	/// A tap, as WelcomeBack takes it, closes the window and gives input back to the game.
	/// </summary>
	public virtual void Update()
	{
		if( open_flg && ButtonClick.CheckClick() ){
			open_flg = false;
			ProjManage.SetGameInput();
		}
	}

	#endregion

	#region style methods

	public static void Show()
	{
		open_flg = true;
		ProjManage.SetOptionInput();
	}

	public static void SetFocus( int type )
	{
		focus = type;
	}

	/// <summary>
	/// The category's new level and what its bonus now gives, read from PrizeManage.
	/// </summary>
	public static void SetBonusText( int type )
	{
		bonus_text = SelectText_Language( "プライズボーナス! ", "Prize bonus! " ) +
			SelectText_Language( name_jp[type], name_en[type] ) + " Lv." + PrizeManage.CheckPrizeEffectNum( type );

		switch( type ){
			case (int)ePrize.Bracelet:
				bonus_text += SelectText_Language(
					"\nレベルアップのギフト " + PrizeManage.GetCreateGiftNum() + "個",
					"\nGifts per level-up bonus: " + PrizeManage.GetCreateGiftNum() );
				break;
			case (int)ePrize.Armor:
				bonus_text += SelectText_Language(
					"\n横に落ちたプライズも獲得!",
					"\nPrizes falling off the sides now count!" );
				break;
			case (int)ePrize.Shield:
				bonus_text += SelectText_Language(
					"\n壁の時間 " + (Wall.wait_int * PrizeManage.GetWallTime() + 5) + "秒",
					"\nWall time: " + (Wall.wait_int * PrizeManage.GetWallTime() + 5) + " sec" );
				break;
			case (int)ePrize.Sword:
				bonus_text += SelectText_Language(
					"\nシャワーのメダル +" + PrizeManage.GetMedalBonus() + "枚",
					"\nShower medals +" + PrizeManage.GetMedalBonus() );
				break;
			case (int)ePrize.Boots:
				bonus_text += SelectText_Language(
					"\nコイン回復 " + PrizeManage.GetMedalRecoveryTime() / 60 + "分で1枚",
					"\nOne coin back every " + PrizeManage.GetMedalRecoveryTime() / 60 + " min" );
				break;
		}
	}

	/// <summary>
	/// Top-left of the cursor, counted from the bottom of the screen as SellectArrow expects: left
	/// of the focused row. x is -1 while the window is closed.
	/// </summary>
	public static Vector2 GetSelectCursorPos()
	{
		if( !open_flg ) return new Vector2( -1, -1 );

		float x = (row_x - 36) * DeviceInfo.ResolutionWidth;
		float y = (row_y + focus * row_h) * DeviceInfo.ResolutionHeight;
		return new Vector2( x, Screen.height - y );
	}

	static string SelectText_Language( string jp, string en )
	{
		if( DeviceInfo.Language() != 0 ) return en;
		return jp;
	}

	#endregion
}
