/*
 * Destroys its game object once more than count_sec seconds have passed since Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyTimer : MonoBehaviour
{
	public float count_sec;
	private float start_sec;
	
	public virtual void Awake()
	{
		start_sec = Time.time;
	}
	public virtual void Update()
	{
		float time;
		time = Time.time - start_sec;
		if(time > count_sec) 	Destroy(gameObject);
	}

	public virtual void Main(){}
}
