/*
 * Pins a GUIText label over a world object by projecting the target's position into viewport space
 * each frame. Prize names given in English are switched to Japanese when the language code is 0.
 */
using UnityEngine;

public class WorldTransGUIText : MonoBehaviour
{
	private Camera cam;
	public Transform target;
	public Vector3 offset;

	public void Start()
	{
		cam = CommonObject.GetCamera();
		guiText.font = CommonObject.GetFont();
		if (DeviceInfo.Language() == 0)
		{
			if (guiText.text == "Helm") guiText.text = "カブト";
			else if (guiText.text == "Bracelet") guiText.text = "ブレスレット";
			else if (guiText.text == "Armor") guiText.text = "ヨロイ";
			else if (guiText.text == "Shield") guiText.text = "シールド";
			else if (guiText.text == "Sword") guiText.text = "ソード";
			else if (guiText.text == "Hammer") guiText.text = "ハンマー";
			else if (guiText.text == "Boots") guiText.text = "ブーツ";
		}
	}

	public void Update()
	{
		// GUIText positions are in viewport units, from 0 to 1 across the screen.
		transform.position = cam.WorldToViewportPoint(target.transform.position);
		transform.position += offset;
		Vector3 pos = transform.position;
		// Zeroes z after adding the offset, keeping the label in the flat GUI plane.
		pos.z = 0;
		transform.position = pos;
	}

	public void Main()
	{

	}
};
