/*
 * Makes a block rise into place. Awake drops the block 5 units below its placed height and picks a
 * random start delay. FixedUpdate then moves it until it reaches the original height.
 */
using UnityEngine;
using System.Collections;

public class BlockChangePosition : MonoBehaviour {

	private Transform myTr;
	private Vector3 StartPosition;
	private Vector3 FinishPosition;
	private Vector3 PointPosition;
	private bool ImFinished;
	private float MaxTimer = 0.3f;
	public AnimationCurve PathBlockPosition;

	private float randomIndex;
	
	void Awake(){
		
		myTr = this.transform;
		
		// FinishPosition is computed after this drop, so adding 5 gives back the height the block
		// was placed at.
		myTr.position = new Vector3(myTr.position.x, myTr.position.y-5f, myTr.position.z);
		
		FinishPosition = new Vector3(myTr.position.x, myTr.position.y+5f, myTr.position.z);
		
		// Random delay from 0 to 1.2 seconds, so that blocks start rising at different times.
		randomIndex = Random.Range (0,1.2f);
		
	}
	
	void FixedUpdate(){

		randomIndex -= Time.deltaTime;

		if (randomIndex <= 0) {
			// Once the block reaches the finish height it stops for good, because ImFinished is
			// never reset.
			if (myTr.position.y >= FinishPosition.y) {
				ImFinished = true;
			}

			if (!ImFinished) {
				// Translate defaults to local space, so this moves the block along its own forward
				// axis at 10 units per second.
				myTr.Translate (Vector3.forward * Time.deltaTime * 10f);
			}
		}
	}
	
	/// <summary>
	/// Places the block at StartPosition with its y raised by the curve's value at the given time.
	/// </summary>
	public void ChangeParametrsForAnim (float _curTimer){
		
		Vector3 curVec = new Vector3 (StartPosition.x, StartPosition.y + PathBlockPosition.Evaluate (_curTimer), StartPosition.z);
		myTr.localPosition = curVec;
		
	}
	
	private IEnumerator forward(){
		float curTime = 0;
		while(curTime < MaxTimer){
			ChangeParametrsForAnim(curTime);
			yield return new WaitForSeconds(0.01f); curTime+=Time.deltaTime;
		}
		
	}
	
}
