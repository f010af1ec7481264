/*
 * Raises two wall pieces from 12 units below their scene positions while a shared timer runs, then
 * sinks them and deactivates the object. `Start` records the targets, lowers the walls and
 * deactivates. The static `SetWall` then extends the timer and reactivates through `my_obj`, so
 * `Start` must have run first. `FixedUpdate` moves each wall by a twentieth of its remaining gap
 * per step.
 */
using UnityEngine;

[System.Serializable]
public partial class Wall : MonoBehaviour {

	Vector3 def_pos1;
	Vector3 def_pos2;
	Vector3 target1;
	Vector3 target2;

	public Transform wall1;
	public Transform wall2;

	[System.NonSerialized]
	public static bool wall_flag;
	[System.NonSerialized]
	public static float wait_sec;
	/// <summary>
	/// Seconds added per unit of `GetWallTime`; for example, a wall time of 2 adds 11*2+5 = 27
	/// seconds.
	/// </summary>
	[System.NonSerialized]
	public static float wait_int = 11;
	[System.NonSerialized]
	public static GameObject my_obj;

	float move_max;

	public Wall()
	{
		move_max = 0.8f;
	}

	#region MonoBehaviour methods

	public virtual void Start()
	{
		target1 = wall1.transform.position;
		target2 = wall2.transform.position;

		def_pos1 = target1;
		def_pos1.y -= 12;
		def_pos2 = target2;
		def_pos2.y -= 12;

		wall1.transform.position = def_pos1;
		wall2.transform.position = def_pos2;

		my_obj = gameObject;
		gameObject.SetActiveRecursively( false );
	}

	#endregion
	
	#region style methods
	
	public static void SetWall()
	{
		MedalSound.PowerOfTheEarth();
		PopUpManage2.CreatePopUp( (int)ePopUp.POWER_OF_EARTH );
		wall_flag = true;
		// This adds to the remaining time rather than replacing it, so repeated calls stack.
		wait_sec += wait_int*PrizeManage.GetWallTime()+5;
		my_obj.SetActiveRecursively( true );
	}

	#endregion

	#region instance methods

	public virtual void Update()
	{
	}

	public virtual void FixedUpdate()
	{
		wait_sec -= Time.deltaTime;
		if( wait_sec <= 0 ){
			wall_flag = false;
			wait_sec = 0;
		}

		float move;

		if( wall_flag ){
			move = (target1.y - wall1.transform.position.y)*0.05f;
			// Only upward steps are capped at `move_max`; downward moves stay proportional with no
			// limit.
			if( move > move_max )
				move = move_max;
			float value_y = wall1.transform.position.y+move;
			Vector3 pos  = wall1.transform.position;
			pos.y  = value_y;
			wall1.transform.position = pos;

			move = (target2.y - wall2.transform.position.y)*0.05f;
			if( move > move_max )
				move = move_max;
			value_y = wall2.transform.position.y+move;
			pos  = wall2.transform.position;
			pos.y  = value_y;
			wall2.transform.position = pos;
		}else{
			move = (def_pos1.y - wall1.transform.position.y)*0.05f;
			if( move > move_max )
				move = move_max;
			float value_y = wall1.transform.position.y+move;
			Vector3 pos
				= wall1.transform.position;
			pos.y  = value_y;
			wall1.transform.position = pos;
			
			move = (def_pos2.y - wall2.transform.position.y)*0.05f;
			if( move > move_max )
				move = move_max;
			value_y = wall2.transform.position.y+move;
			pos  = wall2.transform.position;
			pos.y  = value_y;
			wall2.transform.position = pos;

			// Only wall1's distance decides when both walls count as sunk.
			if( Mathf.Abs(def_pos1.y - wall1.transform.position.y) < 0.1f ){
				gameObject.SetActiveRecursively( false );
			}
		}
	}

	#endregion
}
