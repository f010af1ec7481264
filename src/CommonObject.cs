using UnityEngine;

/// <summary>
/// Holds the art that the drawing scripts share: the atlases and their materials, the text styles,
/// the camera, the font and the prize prefabs. The scene fills the fields; the static getters read
/// them through the one instance, which Awake registers before any Start asks for them.
/// </summary>
[System.Serializable]
public class CommonObject : MonoBehaviour
{
	public Texture tex;				// 共通テクスチャ
	public Texture battle_tex;		// バトル用
	public Texture enemy_tex;		// 敵(神)用
	public Texture shop_tex;		// ショップ用
	public Material mat;
	public Material battle_mat;
	public Material enemy_mat;
	public Material shop_mat;
	public GUIStyle gui_style;
	public GUIStyle gui_style_black;	// 影文字用
	public Camera cam;
	public Font font;
	/// <summary>
	/// Prize prefabs by rank, prize_num to a rank: rank r, index i is prize_prefab[r * prize_num + i].
	/// </summary>
	public Transform[] prize_prefab;
	public int prize_num = 6;

	[System.NonSerialized]
	public static CommonObject myObj;

	public virtual void Awake()
	{
		myObj = (CommonObject)gameObject.GetComponent(typeof(CommonObject));
	}

	public static Texture GetTexture()
	{
		return myObj.tex;
	}

	public static Texture GetBattleTexture()
	{
		return myObj.battle_tex;
	}

	public static Texture GetEnemyTexture()
	{
		return myObj.enemy_tex;
	}

	public static Texture GetShopTexture()
	{
		return myObj.shop_tex;
	}

	public static Material GetMaterial()
	{
		return myObj.mat;
	}

	public static Material GetBattleMaterial()
	{
		return myObj.battle_mat;
	}

	public static Material GetEnemyMaterial()
	{
		return myObj.enemy_mat;
	}

	public static Material GetShopMaterial()
	{
		return myObj.shop_mat;
	}

	public static GUIStyle GetGUIStyle()
	{
		return myObj.gui_style;
	}

	public static GUIStyle GetGUIStyleBlack()
	{
		return myObj.gui_style_black;
	}

	public static Camera GetCamera()
	{
		return myObj.cam;
	}

	public static Font GetFont()
	{
		return myObj.font;
	}

	public static Transform GetPrizePrefab(int rank, int index)
	{
		return myObj.prize_prefab[rank * myObj.prize_num + index];
	}
}
