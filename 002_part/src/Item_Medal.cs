using UnityEngine;

/// <summary>
/// One medal on the board. Showers throw it in with MedalShower; otherwise it just falls.
/// </summary>
[System.Serializable]
public class Item_Medal : MonoBehaviour {

	#region instance methods

	/// <summary>
	/// Jackpot showers throw the medal toward the centre with spd as its velocity.
	/// </summary>
	public virtual void MedalShower( Vector3 spd )
	{
		rigidbody.velocity = spd;
	}

	#endregion
}
