using UnityEngine;

/// <summary>
/// The battle pop-ups: each call shows its banner from the battle texture over the battle frame for
/// put_time seconds, fading in at the start; a new call replaces the one showing. The battle calls
/// play from here: "Battle" and then "Start" with BattleStart, "You win" with Winner.
/// </summary>
[System.Serializable]
public class BattlePopup : MonoBehaviour
{
	//種類
	const int BATTLE_START = 0;
	const int WINNER = 1;
	const int JACKPOT_START = 2;
	const int GODSLAYER_START = 3;
	const int JACKPOT_END = 4;
	const int GODSLAYER_END = 5;
	const int GODREVIVE_START = 6;

	public float put_time = 2.0f;		// 表示秒数
	public float fade_time = 0.25f;		// フェードイン秒数

	Texture tex;
	int kind;
	float tim;
	int start_call;
	int winner_end;
	Color col = Color.white;

	/// <summary>
	/// Banners are 256 by 16 on the sheet, one row of 1/32 each, from v 0.46875 down, in the order
	/// of the kinds above.
	/// </summary>
	float uv_x = 0;
	float uv_top = 0.46875f;
	float uv_sizex = 0.5f;
	float uv_sizey = 0.03125f;

	[System.NonSerialized]
	public static BattlePopup myObj;

	public virtual void Awake()
	{
		myObj = (BattlePopup)gameObject.GetComponent(typeof(BattlePopup));
		kind = -1;
		winner_end = 0;
	}

	public virtual void Start()
	{
		tex = CommonObject.GetBattleTexture();
	}

	public virtual void OnGUI()
	{
		GUI.depth = 4;
		if (Event.current.type == EventType.Repaint && kind >= 0 && ProjManage.CheckMainGameInput() != 0)
		{
			// Centred over the battle frame, which is 256 by 128 at the top of the screen.
			float size_x = 256 * DeviceInfo.ResolutionWidth;
			float size_y = 16 * DeviceInfo.ResolutionHeight;
			Rect pos = new Rect(Screen.width / 2f - size_x / 2, 56 * DeviceInfo.ResolutionHeight, size_x, size_y);
			Graphics.DrawTexture(pos, tex, new Rect(uv_x, uv_top - kind * uv_sizey, uv_sizex, uv_sizey), 0, 0, 0, 0, col);
		}
	}

	public virtual void Update()
	{
		if (kind < 0)
			return;

		tim += Time.deltaTime;
		col.a = (tim < fade_time) ? tim / fade_time : 1.0f;
		// BattleStart calls "Start" halfway through.
		if (kind == BATTLE_START && start_call == 0 && tim >= put_time / 2)
		{
			start_call = 1;
			MedalSound.StartCallSe();
		}
		if (tim >= put_time)
		{
			if (kind == WINNER)
				winner_end = 1;
			kind = -1;
		}
	}

	void Put(int k)
	{
		kind = k;
		tim = 0;
		start_call = 0;
		col.a = 0;
	}

	public static void BattleStart()
	{
		myObj.Put(BATTLE_START);
		MedalSound.BattleCallSe();
	}

	public static void Winner()
	{
		myObj.winner_end = 0;
		myObj.Put(WINNER);
		MedalSound.YouWinCallSe();
	}

	//勝利表示が終わったら1
	public static int CheckEnd_Winner()
	{
		return myObj.winner_end;
	}

	public static void JackpotStart()
	{
		myObj.Put(JACKPOT_START);
	}

	public static void GodSlayerStart()
	{
		myObj.Put(GODSLAYER_START);
	}

	public static void JackpotEnd()
	{
		myObj.Put(JACKPOT_END);
	}

	public static void GodSlayerEnd()
	{
		myObj.Put(GODSLAYER_END);
	}

	public static void GodReviveStart()
	{
		myObj.Put(GODREVIVE_START);
	}
}
