/*
 * Spins the object about its y axis at 360 degrees per second, one full turn each second.
 */
using UnityEngine;

[System.Serializable]
public partial class RollHashira : MonoBehaviour {
	
	#region MonoBehaviour methods
	
	public virtual void Update()
	{

		float value_y = transform.eulerAngles.y+360*Time.deltaTime;

		Vector3 vec = transform.eulerAngles;
		vec.y = value_y;
		transform.eulerAngles = vec;
		
	}

	#endregion
}
