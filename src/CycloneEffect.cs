using UnityEngine;
using System;

/// <summary>
/// Spawns particles at a random position in front of the machine every half second while the vacuum
/// is on and main-game input is active.
/// </summary>
[Serializable]
public class CycloneEffect : MonoBehaviour {
	public Transform particle ;

	//タイマー
	float time = 0 ;
	float cnt_sec = 0.5f ;//エフェクトの発生間隔秒
	
	// Update is called once per frame
	virtual public void Update () {


		if(VacumBtn.CheckOn() != 0 && ProjManage.CheckMainGameInput() != 0 ) //18タグがこれに
		{
			//-6〜6
			time += Time.deltaTime ;
			if(time > cnt_sec)
			{
				// Subtracting keeps the leftover time, so the rate stays steady even when frames
				// vary.
				time -= cnt_sec ;
				Instantiate( particle, new Vector3(UnityEngine.Random.Range(-6.0f,6.0f) ,UnityEngine.Random.Range(1.0f,6.0f),7), Quaternion.identity ) ;
			}//end if
		}//end if
	}//end Update ;
	
	virtual public void Main() {
	}//end void Main ;
}//end class
