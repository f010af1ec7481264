using UnityEngine;

/// <summary>
/// Marks a prize on the board; BOT finds the prizes by this component and reads their rigidbody
/// (kinematic: still held) and transform. A medal hitting a held prize lets it go.
/// </summary>
[System.Serializable]
public class PrizeMover : MonoBehaviour {

	#region MonoBehaviour methods

	public virtual void OnCollisionEnter( Collision collisionInfo )
	{
		if( !rigidbody.isKinematic ) return;
		if( collisionInfo.gameObject.GetComponent( typeof(Item_Medal) ) == null ) return;

		rigidbody.isKinematic = false;
		MedalSound.CoinPrizeHit();
	}

	#endregion
}
