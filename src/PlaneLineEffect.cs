/*
 * Every 10 seconds, fires one of five random trigger animations on PlaneAnim.
 */
using UnityEngine;

public class PlaneLineEffect : MonoBehaviour {

	public Animator PlaneAnim;

	// Use this for initialization
	void Start () {
        // The first call happens immediately, then repeats every 10 seconds.
        InvokeRepeating("SwitchEffectFunction", 0, 10);
	}

    public void SwitchEffectFunction() {

        // The integer Random.Range excludes 6, so 1 to 5 maps onto the five triggers.
        int nextEffect = Random.Range(1, 6);

        switch (nextEffect)
        {

            case 1:
                PlaneAnim.SetTrigger("planeEffect1");
                break;

            case 2:
                PlaneAnim.SetTrigger("planeEffect2");
                break;

            case 3:
                PlaneAnim.SetTrigger("planeEffect3");
                break;

            case 4:
                PlaneAnim.SetTrigger("planeEffect4");
                break;

            case 5:
                PlaneAnim.SetTrigger("planeEffect5");
                break;

        }

    }

}
