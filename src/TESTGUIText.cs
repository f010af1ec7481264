/*
 * Every frame pins the object's x and y position to 0.5 and leaves z unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class TESTGUIText : MonoBehaviour
{
	public virtual void Update()
	{
		float gui_pos_x = 0.5f;
		Vector3 pos = transform.position;
		pos.x = gui_pos_x;
		transform.position = pos;
		float gui_pos_y = 0.5f;
		pos = transform.position;
		pos.y = gui_pos_y;
		transform.position = pos;
	}

	public virtual void Main(){}
}
