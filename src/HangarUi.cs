/*
 * Defines a component whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class HangarUi : MonoBehaviour 
{

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}


}
