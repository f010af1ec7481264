using UnityEngine;

/// <summary>
/// Sits on the side pits; every medal falling into one counts as lost, a prize falling in is
/// counted by its Prize_Counter. What falls in leaves the board.
/// </summary>
[System.Serializable]
public class LostMedal : MonoBehaviour {

	//横から落ちたメダルの数
	[System.NonSerialized]
	public static int lost_num;

	#region MonoBehaviour methods

	public virtual void OnTriggerEnter( Collider other )
	{
		Prize_Counter prize = (Prize_Counter)other.GetComponent( typeof(Prize_Counter) );
		if( other.GetComponent( typeof(Item_Medal) ) != null ){
			lost_num ++;
			MedalSound.CoinOut();
		}
		else if( prize != null ){
			prize.LostItem();
		}
		Destroy( other.gameObject );
	}

	#endregion

	#region style methods

	public static int GetLostMedalNum()
	{
		return lost_num;
	}

	#endregion
}
