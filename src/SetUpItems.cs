/*
 * Defines a component whose Start callback is empty and does nothing.
 */
using UnityEngine;

public class SetUpItems : MonoBehaviour 
{


	void Start () 
	{
	
	}

}
