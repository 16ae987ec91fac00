/*
 * Slides the platform out and back in while the level is swapped. MovePlatformAnim picks the left
 * or right curve pair and a ±25 offset, then starts platformAnim. That coroutine plays the "back"
 * curve, snaps to the offset, removes the current zones and builds the level curLvlNumber +
 * curNumb. It then plays the second curve from the offset and returns to the origin.
 */
using UnityEngine;
using System.Collections;

public class Platform : MonoBehaviour {
	public static Platform platform;
	private Transform curTr;
	private AnimationCurve curPath, curPathBack;
	private float NewPosition;
	private Vector3 StartPosition;
	private int curNumb;
	public AnimationCurve
		PathPlatformLeft,
		PathPlatformRight,
		PathBackLeft,
		PathBackRight;

	void Start () {
		platform = this;
		curTr = transform;
		// StartPosition is the local origin, not the position the platform happens to start at.
		StartPosition = new Vector3 (0f,0f, 0f);
	}


	public void MovePlatformAnim(int curNumber)
	{
		curNumb = curNumber;
		// An argument of 1 selects the left curves and +25; any other value selects the right
		// curves and −25.
		if (curNumb == 1) {
			curPath = PathPlatformLeft;
			curPathBack = PathBackLeft;
			NewPosition = 25f;
		} 
		else {
			curPath = PathPlatformRight;
			curPathBack = PathBackRight;
			NewPosition = -25f;
		}
		StartCoroutine ("platformAnim");
	}

	IEnumerator platformAnim()
	{
		float MaxTimer = 0.3f;
		float curTime = 0f;
		while (curTime < MaxTimer) 
		{
			// The curve value is added to both x and z, so the platform moves diagonally; time
			// advances by the frame delta after each short wait.
			Vector3 myPosition = new Vector3 (StartPosition.x  + curPathBack.Evaluate (curTime), StartPosition.y, StartPosition.z  + curPathBack.Evaluate (curTime));
			curTr.localPosition = myPosition;
			yield return new WaitForSeconds (0.01f);
			curTime += Time.deltaTime;
		}
		curTr.localPosition = new Vector3 (StartPosition.x + NewPosition, StartPosition.y, StartPosition.z + NewPosition);
		Vector3 newStartPosition = curTr.localPosition;

		MaxTimer = 0.4f;
		test._test.RemoveZones (true);
		// Example: curNumber 1 loads curLvlNumber + 1.
		test._test._levelInts.LvlNumber = MenuCore._Menu_core.curLvlNumber + curNumb;
		test._test._levelInts._lvlInstantiate (true);

		curTime = 0f;
		while (curTime < MaxTimer) 
		{
			Vector3 myPosition = new Vector3 (newStartPosition.x+ curPath.Evaluate (curTime), newStartPosition.y, newStartPosition.z + curPath.Evaluate (curTime));
			curTr.localPosition = myPosition;
			yield return new WaitForSeconds (0.01f);
			curTime += Time.deltaTime;
		}
		curTr.localPosition = StartPosition;

	}


}
