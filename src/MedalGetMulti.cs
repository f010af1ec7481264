using UnityEngine;
using System;

/// <summary>
/// The bought coin-get multiplier: state is 2 or 3 once bought, 0 before. Saved by FileManager.
/// </summary>
[Serializable]
public class MedalGetMulti : MonoBehaviour {
	[NonSerialized]
	public static int state;
	
	public static void SetCoinGet ( int times ) {
		state = times;
	}
}
