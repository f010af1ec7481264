/*
 * Empty component whose transform Tunami reads for the wave front's z.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Tunami_anm : MonoBehaviour {
	
	public Tunami_anm () {
	}
	
	public virtual void Update () {
	}
	
}
