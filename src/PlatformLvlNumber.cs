/*
 * Holds a platform's level number as an int and a string; Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformLvlNumber : MonoBehaviour 
{
	
	public int PlatformNumber;
	public string strin_PlatformNumber;
	string myName;

	void Start () 
	{
		
	}
	
}
