using UnityEngine;

/// <summary>
/// One character of a medal-gain pop-up: a digit (num 0 to 9) or the shared plus sign (num 10),
/// taken from the small number row of the shared texture. Its position is a fraction of the screen
/// from the bottom left; it rises for put_time seconds, then removes itself.
/// </summary>
[System.Serializable]
public class PopUp_FastImpact : MonoBehaviour
{
	public int num;										// 0-9:数字 10:プラス記号
	public Vector2 base_pos = new Vector2(0.42f, 0.25f);	// 出現位置(画面比、左下0,0)
	public float rise = 0.1f;							// 消えるまでに上がる量(画面比)
	public float put_time = 1.0f;						// 表示秒数

	Texture tex;
	Vector2 pos;
	float tim;

	public virtual void Awake()
	{
		pos = base_pos;
		tim = 0;
	}

	public virtual void Start()
	{
		tex = CommonObject.GetTexture();
	}

	public virtual void OnGUI()
	{
		GUI.depth = 5;
		if (Event.current.type == EventType.Repaint && ProjManage.CheckMainGameInput() != 0)
		{
			// NumberTex's small digits: cells of 1/32 from u 0.5; the plus sign is the cell after 9.
			float size_x = 16 * DeviceInfo.ResolutionWidth;
			float size_y = 16 * DeviceInfo.ResolutionHeight;
			Graphics.DrawTexture(new Rect(pos.x * Screen.width, (1 - pos.y) * Screen.height - size_y, size_x, size_y),
								 tex, new Rect(0.5f + num * 0.03125f, 0.78125f, 0.03125f, 0.03125f), 0, 0, 0, 0);
		}
	}

	public virtual void Update()
	{
		tim += Time.deltaTime;
		pos.y += rise * Time.deltaTime / put_time;
		if (tim >= put_time)
			Destroy(gameObject);
	}

	public virtual Vector2 GetPosition()
	{
		return pos;
	}

	public virtual void SetPosition(Vector2 p)
	{
		pos = p;
	}
}
