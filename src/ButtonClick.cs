/*
 * Tracks where the Fire1 button was pressed and where the pointer is while it is held, so any
 * script can ask whether a release counts as a click rather than a drag.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonClick : MonoBehaviour
{
	public static Vector3 start_pos;
	public static Vector3 end_pos;

	public virtual void Awake()
	{
		start_pos = Vector3.zero;
		end_pos   = Vector3.zero;
	}

	public virtual void Update()
	{
		if(Input.GetButtonDown("Fire1") == true)
		{
			start_pos = Input.mousePosition;
			start_pos.z = 0;
			end_pos   = start_pos;
		}
		else if(Input.GetButton("Fire1") == true)
		{
			end_pos = Input.mousePosition;
			end_pos.z = 0;
		}
	}

	public static bool CheckClick()
	{
		// Only true on the release frame, and only if the held positions stayed under one pixel
		// apart.
		if(Input.GetButtonUp("Fire1") == true && 
		   Vector3.Distance(start_pos,end_pos) < 1.0f)	return true;
		return false;
	}

	public virtual void Main(){}
}
