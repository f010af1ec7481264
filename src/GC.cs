/*
 * Counts events reported through Count and forces a garbage collection when the count passes
 * cnt_max.
 */
using System;
using UnityEngine;

[Serializable]
public class GC : MonoBehaviour
{
	public static int cnt;
	public int cnt_max;

	public GC() 
	{ cnt_max = 100;}
	
	public virtual void Update()
	{
		if(cnt > cnt_max)
		{
			System.GC.Collect();
			cnt-= cnt_max;
		}
	}

	public static void Count()
	{
		cnt++;
	}

	public virtual void Main(){}
}
