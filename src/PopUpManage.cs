using UnityEngine;

/// <summary>
/// Holds the one back button that the windows share; a window asks for it and calls Put.
/// </summary>
[System.Serializable]
public class PopUpManage : MonoBehaviour
{
	public BackBtn backbtn;

	[System.NonSerialized]
	public static PopUpManage myObj;

	public virtual void Awake()
	{
		myObj = (PopUpManage)gameObject.GetComponent(typeof(PopUpManage));
	}

	public static BackBtn BackBtn()
	{
		return myObj.backbtn;
	}
}
