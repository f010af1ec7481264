using UnityEngine;

/// <summary>
/// Sits on the side pits; every medal falling into one counts as lost.
/// </summary>
[System.Serializable]
public class LostMedal : MonoBehaviour {

	//横から落ちたメダルの数
	[System.NonSerialized]
	public static int lost_num;

	#region MonoBehaviour methods

	/// <summary>
	/// Only medals count; prizes falling in are left to Prize_Counter.
	/// </summary>
	public virtual void OnTriggerEnter( Collider other )
	{
		if( other.GetComponent( typeof(Item_Medal) ) != null )
			lost_num ++;
	}

	#endregion

	#region style methods

	public static int GetLostMedalNum()
	{
		return lost_num;
	}

	#endregion
}
