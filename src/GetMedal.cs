using UnityEngine;

/// <summary>
/// The getter at the front of the board, a trigger at PrizeGetter's place: a medal pays coins and
/// sends the unit of its kind into battle, a prize counts for its set, an orb counts for the super
/// jackpot. What falls in leaves the board. The level-up gift (CreateItem) drops a random prize.
/// </summary>
[System.Serializable]
public class GetMedal : MonoBehaviour {

	#region MonoBehaviour methods

	public virtual void OnTriggerEnter( Collider other )
	{
		Item_Medal medal = (Item_Medal)other.GetComponent( typeof(Item_Medal) );
		Prize_Counter prize = (Prize_Counter)other.GetComponent( typeof(Prize_Counter) );
		if( medal != null ){
			// 買ったメダル倍率(2か3)、買う前は1枚
			Score.ScoreCount( ( MedalGetMulti.state != 0 ) ? MedalGetMulti.state : 1 );
			switch( medal.type ){
			case 2 : MedalSound.MedalKnightGet() ; break ;
			case 3 : MedalSound.MedalBishopGet() ; break ;
			case 4 : MedalSound.MedalBraveGet() ; break ;
			default : MedalSound.CoinGet() ; break ;
			}
			PeopleManage.Entry( medal.type );
		}
		else if( prize != null ){
			prize.GetItem();
			MedalSound.PrizeGet();
		}
		else if( other.tag == "Orb" ){
			BattleManage.OrbCount();
			MedalSound.OrbGet();
		}
		Destroy( other.gameObject );
	}

	#endregion

	#region style methods

	/// <summary>
	/// Picks the prize the same way OnceBonus does and lets it fall from the spot at the back of
	/// the board where the medal showers fall, turned the same way as OnceBonus turns its prizes.
	/// </summary>
	public static void CreateItem()
	{
		int rank = Random.Range( 0, 5 );
		int index = Random.Range( 0, 5 );
		Vector3 pos = new Vector3( (Random.value - 0.5f) * 3, 10 + Random.value * 2, 13 );
		Quaternion rot = Quaternion.AngleAxis( 180, Vector3.up ) * Quaternion.AngleAxis( 270, Vector3.right );
		Instantiate( CommonObject.GetPrizePrefab( rank, index ), pos, rot );
	}

	#endregion
}
