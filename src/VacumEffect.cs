/*
 * Keeps a particle emitter floating in front of the vacuum button, emitting only while main game
 * input is active and the vacuum flag is set.
 */
using UnityEngine;

public class VacumEffect : MonoBehaviour
{
	public VacumBtn vacum_btn;
	
	public void Start(){particleEmitter.emit = false;}
	
	public void Update()
	{
		Ray btn_ray = Camera.main.ScreenPointToRay(vacum_btn.GetBtnCenter());
		// Places the effect 15 units along the camera ray through the button's screen center.
		transform.position = btn_ray.origin + btn_ray.direction * 15.0f;
		if(ProjManage.CheckMainGameInput() == 0){Emit(false);}
		else if(VacumBtn.GetVacumFlag()){Emit(true);}
		else {Emit(false);}
	}
	
	public void Emit(bool flg){particleEmitter.emit = flg;}
}
