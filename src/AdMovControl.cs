/*
 * Empty Unity component whose Update and Main do nothing.
 */
using UnityEngine;

public class AdMovControl : MonoBehaviour {

	public void Update () {
	}

    public void Main() {
    }
}
