using UnityEngine;
using System;

[Serializable]
public class CycloneMover : MonoBehaviour {
	
	/// <summary>
	/// Target point the particles are pulled toward.
	/// </summary>
	Vector3 vcm_tgt = new Vector3(0,6,-23) ; //0,6,-23

	//タイマー
	float time = 0 ;

	// FixedUpdate is called once per physics step
	virtual public void FixedUpdate () {


		//触手（エフェクト）を掃除機の方向にずっと向かわせる
		
		Vector3 dir = vcm_tgt - transform.position ;
		dir.Normalize() ;

		ParticleAnimator anim = (ParticleAnimator)gameObject.GetComponent(typeof(ParticleAnimator));
		// Force builds up every step rather than being set, so particles speed up toward the
		// target.
		anim.force += dir * 15 ;
		
		
		//一定時間で破壊
		time += Time.deltaTime ;
		// Each particle object removes itself after 1.5 seconds.
		if(time > 1.5f)
		{
			Destroy(gameObject) ;
		}//end if
		
	}//end FixedUpdate ;
	
	virtual public void Main() {
	}//end void Main ;
}//end class
