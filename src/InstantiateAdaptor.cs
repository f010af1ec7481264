/*
 * Spawns each prefab in create_list at the world origin, unrotated, then destroys its own game
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class InstantiateAdaptor : MonoBehaviour
{
	public Transform[] create_list;

	// Use this for initialization
	public virtual void Start ()
	{
		for(int i = 0; i < create_list.Length ; i++)
		{
			Instantiate(create_list[i],Vector3.zero,Quaternion.identity);
		}

		Destroy(gameObject);	
	}
	
	public virtual void Main ()
	{
	
	}
}
