using UnityEngine;

using System;

/// <summary>
/// Component with empty Start and Update.
/// </summary>
[Serializable]
public class GameCenterSet : MonoBehaviour {

	// Use this for initialization
	virtual public void Start () {
	}//end Start ;

	// Update is called once per frame
	virtual public void Update () {	}//end Update ;

	virtual public void Main() {
	}//end void Main ;
}//end class
