/*
 * Gives each renderer its own copy of its material on Awake, so setting texture changes only this
 * object and not others sharing that material.
 */
using UnityEngine;

public class SA_Texture : MonoBehaviour {
	
	public SA_Texture(){}

	void Awake(){
		GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
	}

	public Texture texture{
		get{
			return GetComponent<Renderer>().material.mainTexture;
		}
		set{
			GetComponent<Renderer>().material.mainTexture = value;
		}
	}
}
