/*
 * Plays a wave event as a frame-counted state machine, on the normal path or, after SetFever, the
 * fever path. Both paths shake the cameras and play the wave animation at half speed. They then
 * move every camera along a Hermite curve to a close-up and track the wave front's z from the
 * child Tunami_anm. Finally they turn collision off, bring the cameras back and destroy the
 * object, reporting to StageManage or BattleManage. TunamiColliCheck lets callers ask whether a z
 * position is hit while the wave is live.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Tunami : MonoBehaviour {
	/// <summary>
	/// Passed back to StageManage.TunamiEnd when a normal wave finishes.
	/// </summary>
	public int tunami_no;
	private int state;
	/// <summary>
	/// Counts Update calls, not seconds, so each stage's length depends on frame rate.
	/// </summary>
	private int tim;
	private int camtim;
	/// <summary>
	/// Holds the x and y of the last camera found in Start. Shake jitters around it and CameraStop
	/// restores it.
	/// </summary>
	private Vector3 cam_pos;
	/// <summary>
	/// Grows by 0.001 per Shake call up to 0.2, so after 60 frames the jitter spans about 0.061.
	/// </summary>
	private float cam_shake;
	private int tuna_type;
	private int final_fever;
	private int nami_colli;
	private float z_front;
	
	private int medal_make;
	private int medal_num;
	private int fever_sndtim;
	
	public Transform medal;
	private float cam_tim;
	private Vector3 cam_nextpos;
	private float cam_nextrot;
	private Vector3 cam_orgpos;
	private float cam_orgrot;
	
	public Tunami () {
		medal_make = 30;
		cam_nextpos = new Vector3( 0, 2.449516f, -9.75056f );
		// cam_orgpos with tilt 22 is where CameraOrgMov brings every camera back to.
		cam_orgpos = new Vector3( 0, 6.298786f, -7.999613f );
		cam_orgrot = 22;
	}
	
	public virtual void SetFever ( int f ) {
		tuna_type = 1;
		final_fever = f;
	}
	
	public virtual void Start () {
		cam_shake = 0.001f;
		
		state = 1;
		tim = 0;
		nami_colli = 1;
		medal_num = 0;
		
		cam_tim = 0;
		
		// tunami pos
		Camera[] cameras = (Camera[])GameObject.FindObjectsOfType(typeof(Camera));
		foreach ( Camera cam in cameras ) {
			cam_pos.x = cam.transform.position.x;
			cam_pos.y = cam.transform.position.y;
		}
		// Places the wave 10 units further along z than where it was spawned.
		float posz = transform.position.z + 10;
		Vector3 pos = transform.position;
		pos.z = posz;
		transform.position = pos;
		
		// tunami rotation
		transform.rotation = Quaternion.AngleAxis( 270, Vector3.right );
		
		// A z_front of 100 keeps TunamiColliCheck from reporting hits until TunamiSetZpos takes the
		// real wave position.
		z_front = 100;
		
		MedalSound.Tunami1();
	}
	
	public virtual void Update () {
		// The path is chosen every frame from tuna_type, which SetFever sets to 1.
		switch ( tuna_type ) {
		case 0:
			NormalTunami();
			break;
		case 1:
			FeverTunami();
			break;
		}
	}
	
	public virtual void NormalTunami () {
		switch ( state ) {
			case 0:
				break;
			
			// The shake lasts 60 frames before the wave starts, against 90 on the fever path.
			case 1:
				tim ++;
				// do shake
				Shake();
				
				if ( tim >= 60 ) {
					tim = 0;
					state ++;
				}
				break;
		
			case 2:
				TunamiMake();
				
				// to state 3
				state ++;
				Shake();
				break;
				
			case 3:
				TunamiSetZpos();
				
				Shake();
				
				CameraNextMov();
				
				tim ++;
				// cam_tim reaches 1 after 20 frames, so the camera holds the close-up for the
				// rest. CameraStop resets x and y, then CameraNextMov puts the camera back exactly
				// on cam_nextpos.
				if ( tim >= 90 ) {
					tim = 0;
					
					CameraStop();
					CameraNextMov();
					
					state ++;
				}
				break;
				
			case 4:
				tim ++;
				
				
				if ( tim >= 60 ) {
					state ++;
				}
				TunamiSetZpos();
				break;
				
			case 5:
				// From here TunamiColliCheck returns 0.
				nami_colli = 0;
				fever_sndtim = 0;
				state ++;
				break;
				
			case 6:
				StageManage.CoinShower(5);
				
				// Reset so CameraOrgMov's 20-step return starts from the close-up.
				cam_tim = 0;
				
				state ++;
				break;
				
			case 7:
				CameraOrgMov();
				
				if ( cam_tim >= 1 ) {
					
					// END
					state ++;
				}
				break;
				
			case 8:
				
				StageManage.TunamiEnd( tunami_no );
				Destroy( gameObject );
				break;
		}
	}
	
	public virtual void FeverTunami () {
		switch ( state ) {
			case 0:
				break;
			
			case 1:
				tim ++;
				// do shake
				Shake();
				
				if ( tim >= 90 ) {
					tim = 0;
					state ++;
				}
				break;
		
			case 2:
				TunamiMake();
				
				// to state 3
				state ++;
				Shake();
				break;
				
			case 3:
				TunamiSetZpos();
				
				Shake();
				
				CameraNextMov();
				
				tim ++;
				if ( tim >= 90 ) {
					tim = 0;
					
					CameraStop();
					CameraNextMov();
					
					state ++;
					
				}
				break;
				
			case 4:
				tim ++;
				
				
				if ( tim >= 60 ) {
					state ++;
				}
				TunamiSetZpos();
				break;
				
			case 5:
				nami_colli = 0;
				fever_sndtim = 0;
				// A final fever goes to the coin-shower states 10 to 12; state 12 ends the wave.
				if ( final_fever == 1 ) {
					state = 10;
				}
				else {
					// cam_tim is reset and the first return step is taken in this same frame.
					cam_tim = 0;
					CameraOrgMov();
					state ++;
				}
				break;
				
			case 6:
				
				CameraOrgMov();
				
				if ( cam_tim >= 1 ) {
					
					// END
					state ++;
				}
				break;
				
			case 7:
				BattleManage.FeverTunamiEnd();
				Destroy( gameObject );
				break;
				
				
			case 10:
				StageManage.CoinShower(5);
				
				cam_tim = 0;
				
				state ++;
				break;
				
			case 11:
				CameraOrgMov();
				
				if ( cam_tim >= 1 ) {
					
					// END
					state ++;
				}
				break;
				
			case 12:
				BattleManage.FeverTunamiEnd();
				Destroy( gameObject );
				break;
		}
	}
	
	public virtual void Shake () {
		Camera[] cameras = (Camera[])GameObject.FindObjectsOfType(typeof(Camera));
		foreach ( Camera cam in cameras ) {
			// plus
			float posx = cam_pos.x + (UnityEngine.Random.value-0.5f) * cam_shake;
			Vector3 ch_pos = cam.transform.position;
			ch_pos.x = posx;
			cam.transform.position = ch_pos;
			
			float posy = cam_pos.y + (UnityEngine.Random.value-0.5f) * cam_shake;
			ch_pos = cam.transform.position;
			ch_pos.y = posy;
			cam.transform.position = ch_pos;
		}
		cam_shake += 0.001f;
		if ( cam_shake >= 0.2f ) {
			cam_shake = 0.2f;
		}
	}
	
	public virtual void TunamiMake () {
		
		Animation anime = (Animation)gameObject.GetComponent( typeof(Animation) );
		anime.Play();
		foreach( AnimationState anm_state in anime ) {
			// Every animation state on the wave plays at half speed.
			anm_state.speed = 0.5f;
		}
		
		MedalSound.Tunami2();
	}
	
	public virtual void CameraStop () {
		Camera[] cameras = (Camera[])GameObject.FindObjectsOfType(typeof(Camera));
		foreach ( Camera cam in cameras ) {
			float posx = cam_pos.x;
			Vector3 ch_pos = cam.transform.position;
			ch_pos.x = posx;
			cam.transform.position = ch_pos;
			
			float posy = cam_pos.y;
			ch_pos = cam.transform.position;
			ch_pos.y = posy;
			cam.transform.position = ch_pos;
		}
	}
	
	public virtual void CameraNextMov () {
		// Each call moves 0.05 along the path, so 20 calls cover it.
		cam_tim += 0.05f;
		if ( cam_tim >= 1.0f ) {
			cam_tim = 1.0f;
		}
		
		Camera[] cameras = (Camera[])GameObject.FindObjectsOfType(typeof(Camera));
		foreach ( Camera cam in cameras ) {
			var sitg = new Vector3(0, -1.0f, -0.5f);
			var eitg = new Vector3(0, 1.0f, 0.5f);
			var cam_movpos = Util.SmoothHermite (cam_orgpos, sitg, cam_nextpos, eitg, cam_tim);
			cam.transform.position = cam_movpos;
			
			float rotx = Mathf.Lerp( cam_orgrot, cam_nextrot, cam_tim );
			Vector3 crot = cam.transform.eulerAngles;
			crot.x = rotx;
			cam.transform.eulerAngles = crot;
		}
	}
	
	public virtual void CameraOrgMov () {
		cam_tim += 0.05f;
		if ( cam_tim >= 1.0f ) {
			cam_tim = 1.0f;
		}
		
		Camera[] cameras = (Camera[])GameObject.FindObjectsOfType(typeof(Camera));
		foreach ( Camera cam in cameras ) {
			var sitg = new Vector3(0, -1.0f, 0.5f);
			var eitg = new Vector3(0, 1.0f, -0.5f);
			// Retraces the close-up path in reverse, with the z tangents mirrored.
			var cam_movpos = Util.SmoothHermite (cam_nextpos, sitg, cam_orgpos, eitg, cam_tim);
			cam.transform.position = cam_movpos;
			
			float rotx = Mathf.Lerp( cam_nextrot, cam_orgrot, cam_tim );
			Vector3 crot = cam.transform.eulerAngles;
			crot.x = rotx;
			cam.transform.eulerAngles = crot;
		}
	}
	
	public virtual void TunamiSetZpos () {
		Tunami_anm anim = (Tunami_anm)(gameObject.GetComponentInChildren( typeof( Tunami_anm ) ));
		// The wave front is taken as 15 units behind the child's z.
		z_front = anim.transform.position.z - 15;
	}
	
	/// <summary>
	/// Returns 0 for no hit, 1 for a normal wave and 2 for a fever wave. A hit counts only while
	/// collision is on and z is at or beyond z_front.
	/// </summary>
	public virtual int TunamiColliCheck ( float z ) {
		int col = 0;
		if ( nami_colli == 1 ) {
			// For example, a child at z 20 gives z_front 5, so z 6 hits and z 4 does not.
			if ( z_front <= z ) {
				if ( tuna_type == 1 ) {
					col = 2;
				}
				else {
					col = 1;
				}
			}
		}
		return col;
	}
}
