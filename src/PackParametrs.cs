/*
 * Empty MonoBehaviour whose Start and Update do nothing; it holds no state.
 */
using UnityEngine;

public class PackParametrs : MonoBehaviour 
{

	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
}
