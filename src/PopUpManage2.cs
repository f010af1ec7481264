using UnityEngine;

/// <summary>
/// Spawns the pop-up banners. Each kind of ePopUp has its own prefab, a banner such as Bonus that
/// pops in and removes itself, so a call only has to create it.
/// </summary>
[System.Serializable]
public class PopUpManage2 : MonoBehaviour
{
	/// <summary>
	/// One prefab per kind, indexed by ePopUp (ePopUp.MAX entries).
	/// </summary>
	public Transform[] popup_prefab;

	[System.NonSerialized]
	public static PopUpManage2 myObj;

	public virtual void Awake()
	{
		myObj = (PopUpManage2)gameObject.GetComponent(typeof(PopUpManage2));
	}

	/// <summary>
	/// kind is an ePopUp value; callers pass it as a number.
	/// </summary>
	public static void CreatePopUp(int kind)
	{
		Transform obj = (Transform)Instantiate(myObj.popup_prefab[kind], Vector3.zero, Quaternion.identity);
		obj.gameObject.SetActive(true);
	}
}
