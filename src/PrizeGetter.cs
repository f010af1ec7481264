using UnityEngine;

/// <summary>
/// The getter at the front of the board. Its depth range is its position z plus or minus half its
/// scale z.
/// </summary>
[System.Serializable]
public class PrizeGetter : MonoBehaviour {

	[System.NonSerialized]
	public static PrizeGetter myObj;

	#region MonoBehaviour methods

	public virtual void Awake()
	{
		myObj = (PrizeGetter)gameObject.GetComponent( typeof(PrizeGetter) );
	}

	#endregion

	#region style methods

	/// <summary>
	/// True when depth z lies inside the getter.
	/// </summary>
	public static bool CheckGet( float z )
	{
		float center = myObj.transform.position.z;
		float half = myObj.transform.localScale.z * 0.5f;
		return ( z >= center - half && z <= center + half );
	}

	#endregion
}
