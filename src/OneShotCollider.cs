/*
 * On the first collision the collider is made a trigger and then destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class OneShotCollider : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision collisionInfo)
	{
		collider.isTrigger = true;
		Destroy(collider);
	}

	public virtual void Main(){}
}
