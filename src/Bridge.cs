/*
 * Loops a z-axis rotation on TrEffect using a curve taken from test._test. Each pass lasts 2
 * seconds and starts again while the object stays active.
 */
using UnityEngine;
using System.Collections;

public class Bridge : MonoBehaviour {

	Transform StartRotation;

	private float MaxTimer = 2f;

	private Vector3 BridgeEffectsRotate;

	public Transform TrEffect;

	private AnimationCurve PathRotation;

	void OnEnable ()
	{
		// This keeps a reference to the same transform, not a snapshot of its rotation.
		StartRotation = TrEffect;

		PathRotation = test._test.PathBridgeEffect;

		BridgeEffectsAnim ();

	}

	public void BridgeEffectsAnim() 
	{
		
		StartCoroutine ("bridgeEffect");
		
	}

	private IEnumerator bridgeEffect() 
	{
		
		float curTime = 0;

		while(curTime < MaxTimer) {
			
			Vector3 myRotation = new Vector3(StartRotation.localRotation.x,StartRotation.localRotation.y, StartRotation.localRotation.z+PathRotation.Evaluate(curTime));

			TrEffect.localEulerAngles = myRotation;
			
			yield return new WaitForSeconds(0.01f); curTime+=Time.deltaTime;
		}

		// Starts a new pass only while the effect object is active.
		if (StartRotation.gameObject.activeSelf) {

			BridgeEffectsAnim();

		}


	}

}
