/*
 * Each frame with `canmakePayment` nonzero, moves the emitter 15 units along the camera ray
 * through the store button. It emits when main-game input is nonzero and total score is below 10.
 */
using UnityEngine;

[System.Serializable]
public partial class ShopEffect : MonoBehaviour {

	public StoreBtn store_btn;

	#region MonoBehaviour methods

	public virtual void Start()
	{
		particleEmitter.emit = false;
	}

	public virtual void Update()
	{
		if( ProjManage.canmakePayment == 0 )
			return;

		Ray ray = Camera.main.ScreenPointToRay( store_btn.GetBtnCenter() );
		transform.position = ray.origin + ray.direction * 15f;
		
		if( ProjManage.CheckMainGameInput() == 0 ) Emit( false );
		else if( Score.GetTotalScore() < 10 ) Emit( true );
		else Emit( false );
	}
	
	public virtual void Emit( bool flg )
	{
		particleEmitter.emit = flg;
	}

	#endregion
}
