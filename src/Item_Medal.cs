using UnityEngine;

/// <summary>
/// One medal on the board. Showers throw it in with MedalShower; otherwise it just falls. A wave
/// reaching its depth pushes it toward the front.
/// </summary>
[System.Serializable]
public class Item_Medal : MonoBehaviour {

	//メダルの種類、出る兵の種類(1:兵士 2:騎士 3:僧侶 4:勇者)
	public int type = 1;
	//波が前へ押す力、フィーバーの波は倍
	public float tunami_force = 30;

	#region MonoBehaviour methods

	public virtual void FixedUpdate()
	{
		int hit = StageManage.TunamiColli( transform.position.z );
		if( hit != 0 )
			rigidbody.AddForce( 0, 0, -tunami_force * hit );
	}

	#endregion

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
