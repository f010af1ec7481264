/*
 * Behaviour whose Start, Update and Main methods are all empty.
 */
using UnityEngine;

public class iAdControl : MonoBehaviour
{
	
	public void Start()
	{

	}

	public void Update()
	{

	}
	
	public void Main()
	{

	}

};
