/*
 * Draws a two-line prize-bonus hint across the full screen width, with its top at this object's
 * on-screen height, choosing the text by device language.
 */
using UnityEngine;

[System.Serializable]
public class PrizeText : MonoBehaviour
{
	GUIStyle gui_style;
	Camera cam;
	public PrizeText()
	{
	}

	public virtual void Start()
	{
		cam = CommonObject.GetCamera();
		gui_style = CommonObject.GetGUIStyle();
	}

	public virtual void OnGUI()
	{
		GUI.depth = 4;
		// Drawing only on Repaint skips the layout and input passes of OnGUI.
		if (Event.current.type == EventType.Repaint) {
			gui_style.alignment = TextAnchor.UpperCenter;
			// Viewport y runs upward from 0 to 1, so 1 - y gives GUI's top-down pixels: y 0.75 on
			// an 800-pixel screen puts the top at 200.
			Vector3 view_pos = cam.WorldToViewportPoint(transform.position);
			if (DeviceInfo.Language() != 0)
				GUI.Label(new Rect(0, (1f - view_pos.y) * Screen.height, Screen.width, Screen.height * 0.25f), "Collect one whole category of prizes\nto receive a prize bonus!", gui_style);
			else
				GUI.Label(new Rect(0, (1f - view_pos.y) * Screen.height, Screen.width, Screen.height * 0.25f), "\u30d7\u30e9\u30a4\u30ba\u30921\u30ab\u30c6\u30b4\u30ea\u63c3\u3048\u308c\u3070\n\u30d7\u30e9\u30a4\u30ba\u30dc\u30fc\u30ca\u30b9\u7372\u5f97!", gui_style);
			// The style is shared, so its alignment is put back to upper-left for other users.
			gui_style.alignment = TextAnchor.UpperLeft;
		}
	}
}
