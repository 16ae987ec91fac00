/*
 * Turns myTransform once at start to face Target. It does not follow Target afterwards.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

    public Transform Target;
    public Transform myTransform;

	// Use this for initialization
	void Start () {
        myTransform.LookAt(Target);
	}
}
