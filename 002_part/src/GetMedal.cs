using UnityEngine;

/// <summary>
/// Level-up gift: drops one random prize onto the board.
/// </summary>
[System.Serializable]
public class GetMedal : MonoBehaviour {

	#region style methods

	/// <summary>
	/// Picks the prize the same way OnceBonus does and lets it fall from the spot at the back of
	/// the board where the medal showers fall, turned the same way as OnceBonus turns its prizes.
	/// </summary>
	public static void CreateItem()
	{
		int rank = (int)(Random.value * 5);
		int index = (int)(Random.value * 5);
		Vector3 pos = new Vector3( (Random.value - 0.5f) * 3, 10 + Random.value * 2, 13 );
		Quaternion rot = Quaternion.AngleAxis( 180, Vector3.up ) * Quaternion.AngleAxis( 270, Vector3.right );
		Instantiate( CommonObject.GetPrizePrefab( rank, index ), pos, rot );
	}

	#endregion
}
