/*
 * Builds a trail of 16 transforms: the assigned laser plus 15 clones. Each physics step the head
 * snaps to this object and every later point moves 80% of the way toward the one before it, so the
 * trail lags behind. SetPos collapses every point onto this object, for example after a jump.
 */
using System;
using UnityScript.Lang;

[System.Serializable]
public class LaserGuid : UnityEngine.MonoBehaviour {

	public UnityEngine.Transform laser;
	private int max = 16;
	private UnityEngine.Transform[] laser_point;

	public virtual void Start () {
		laser_point = (UnityEngine.Transform[])new UnityScript.Lang.Array(max).ToBuiltin(typeof(UnityEngine.Transform));
		laser_point[0] = laser;
	   	for( var i = 1; i < max; ++i) {
  			laser_point[i] = (UnityEngine.Transform)UnityEngine.Object.Instantiate(	laser, 
  								this.transform.position, this.transform.rotation
  							);
		}
	}
	
	public virtual void FixedUpdate () {

		int i;
		laser_point[0].transform.position = this.transform.position;
		for( i = 1; i < max; ++i) {
			UnityEngine.Vector3 pos = laser_point[i-1].transform.position;
			UnityEngine.Vector3 diff = pos - laser_point[i].transform.position;
			UnityEngine.Vector3 next = laser_point[i].transform.position;
			// For example, a gap of 10 leaves 2 after one step, so later points smooth out motion
			// progressively.
			next.x = next.x + (diff.x * 0.8f);
			next.y = next.y + (diff.y * 0.8f);
			// Depth is pinned to this object rather than interpolated.
			next.z = this.transform.position.z;
			laser_point[i].transform.position = next;
		}
	}

	public virtual void SetPos() {
	
		for( var i = 0; i < max; ++i) {
			laser_point[i].transform.position = this.transform.position;
		}
	}
	
}
