using UnityEngine;

/// <summary>
/// A prize held on the carrier: while its rigidbody is kinematic it is carried along x from
/// start_x to end_x and round again. A medal hitting it lets it drop onto the board, where it is in
/// play (Prize_Counter ignores kinematic prizes, BOT aims at them).
/// </summary>
[System.Serializable]
public class PrizeMover : MonoBehaviour {

	//移動速度（秒あたり）
	public float speed = 1;
	public float start_x = -6;
	public float end_x = 3.5f;

	#region MonoBehaviour methods

	public virtual void FixedUpdate()
	{
		if( !rigidbody.isKinematic ) return;

		Vector3 pos = transform.position;
		pos.x += speed * Time.deltaTime;
		if( pos.x > end_x )
			pos.x = start_x;
		transform.position = pos;
	}

	public virtual void OnCollisionEnter( Collision collisionInfo )
	{
		if( collisionInfo.gameObject.GetComponent( typeof(Item_Medal) ) != null )
			rigidbody.isKinematic = false;
	}

	#endregion
}
