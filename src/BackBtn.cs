using UnityEngine;

/// <summary>
/// Back button of the shop, drawn from the shared texture at the left of the status bar. Put shows
/// it. A press that begins on it is reported by CheckBackControl while it is held and by CheckBack
/// once it is released; the button hides itself on the release.
/// </summary>
[System.Serializable]
public class BackBtn : MonoBehaviour
{
	Texture tex;
	Rect pos;
	Rect uv = new Rect(704, 384, 64, 64);	// 左上基準のピクセル、Startで変換
	//状態 0:非表示 1:押下待ち 2:押している 3:離した(非表示)
	int state;
	int enable;

	public virtual void Awake()
	{
		state = 0;
		enable = 1;
	}

	public virtual void Start()
	{
		tex = CommonObject.GetTexture();
		uv = Util.ConvLT2LB(uv, tex);
	}

	public virtual void OnGUI()
	{
		GUI.depth = 4;
		if (Event.current.type == EventType.Repaint && (state == 1 || state == 2))
		{
			Graphics.DrawTexture(pos, tex, uv, 0, 0, 0, 0);
		}
	}

	public virtual void Update()
	{
		if (enable == 0)
			return;

		switch (state)
		{
			case 1:
				if (Input.GetButtonDown("Fire1") && ProjManage.CheckOptionInput() != 0)
				{
					Vector3 mp = Input.mousePosition;	//左下が0,0
					mp.y = Screen.height - mp.y;
					if (pos.x <= mp.x && pos.x + pos.width >= mp.x &&
						pos.y <= mp.y && pos.y + pos.height >= mp.y)
						state = 2;
				}
				break;
			case 2:
				//離したら消える
				if (!Input.GetButton("Fire1"))
					state = 3;
				break;
		}
	}

	//表示する
	public virtual void Put()
	{
		// The status bar is 32 units high; the button sits at its left end, before the coin count
		// that starts 30 units in.
		pos = new Rect(0, 2 * DeviceInfo.ResolutionHeight, 28 * DeviceInfo.ResolutionWidth, 28 * DeviceInfo.ResolutionHeight);
		state = 1;
	}

	public virtual void SetEnable(int flg)
	{
		enable = flg;
	}

	//押している間は1
	public virtual int CheckBackControl()
	{
		return (state == 2) ? 1 : 0;
	}

	//離したら1
	public virtual int CheckBack()
	{
		return (state == 3) ? 1 : 0;
	}
}
