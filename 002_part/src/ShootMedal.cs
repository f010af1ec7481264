using UnityEngine;

/// <summary>
/// Medal launcher state. The level-up bonus turns rapid fire on for rapid_sec seconds.
/// </summary>
[System.Serializable]
public class ShootMedal : MonoBehaviour {

	//連射の秒数
	public float rapid_sec = 20;

	[System.NonSerialized]
	public static bool rapid_flag;
	//連射の残り時間
	[System.NonSerialized]
	public static float rapid_time;
	[System.NonSerialized]
	public static ShootMedal myObj;

	#region MonoBehaviour methods

	public virtual void Awake()
	{
		myObj = (ShootMedal)gameObject.GetComponent( typeof(ShootMedal) );
		rapid_flag = false;
		rapid_time = 0;
	}

	/// <summary>
	/// Counts the rapid fire time down and turns it off once it runs out.
	/// </summary>
	public virtual void Update()
	{
		if( !rapid_flag ) return;

		rapid_time -= Time.deltaTime;
		if( rapid_time <= 0 ){
			rapid_time = 0;
			rapid_flag = false;
		}
	}

	#endregion

	#region style methods

	/// <summary>
	/// Starts rapid fire; a second bonus while it runs starts the full time again.
	/// </summary>
	public static void RapidFire()
	{
		rapid_flag = true;
		rapid_time = myObj.rapid_sec;
	}

	public static bool GetRapidFlag()
	{
		return rapid_flag;
	}

	#endregion
}
