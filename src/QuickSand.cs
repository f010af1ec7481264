/*
 * Pushes each body staying in the trigger along x by `force_x`.
 */
using UnityEngine;

[System.Serializable]
public partial class QuickSand : MonoBehaviour {

	public float force_x;

	#region MonoBehaviour methods

	public virtual void OnTriggerStay( Collider other )
	{
		other.rigidbody.AddForce( force_x, 0, 0 );
	}

	#endregion
}
