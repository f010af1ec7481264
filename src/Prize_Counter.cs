/*
 * Credits a prize of `type` with amount `val`. `GetItem` credits it when `PrizeGetter` accepts the
 * z position, and also counts one experience. `LostItem` credits it when `GetSideOK` is positive,
 * and otherwise shows a fall-off popup.
 */
using UnityEngine;

[System.Serializable]
public partial class Prize_Counter : MonoBehaviour {

	public int type;
	public int val;

	#region MonoBehaviour methods

	public virtual void Awake()
	{
		useGUILayout = false;
	}

	#endregion

	#region style methods

	public virtual void LostItem()
	{
		if( PrizeManage.GetSideOK() > 0 )
			AddPrize();
		else
			PopUpManage2.CreatePopUp( (int)ePopUp.FALL_OFF );
	}

	public virtual void GetItem()
	{
		if ( rigidbody.isKinematic )
			return;
		
		if( PrizeGetter.CheckGet( transform.position.z ) ){
			AddPrize();
			Exp.ExpCount( 1 );
		}
	}

	public virtual void AddPrize()
	{
		int before_eff =
			PrizeManage.CheckPrizeEffectNum( type );

		PrizeManage.AddPrize( type, val );
	
		int after_eff =
			PrizeManage.CheckPrizeEffectNum( type );
		// The bonus feedback fires only when this addition raised the effect count for the type.
		if( after_eff > before_eff ){
			PrizeCollectWindow.Show();
			PrizeCollectWindow.SetFocus( type );
			PrizeCollectWindow.SetBonusText( type );
			PopUpManage2.CreatePopUp( (int)ePopUp.PRIZE_BONUS );
			MedalSound.LevelUp();
		}
	}

	#endregion
}
