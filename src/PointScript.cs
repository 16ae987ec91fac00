/*
 * Plays a bounce and a fading effect sprite on a colour point. OnEnable records the point's
 * resting position and scale and copies its curves from test._test. StartPointAnim plays a click
 * sound and restarts both coroutines. pointAnim lifts and rescales the point over 0.4 s before
 * restoring it, while pointEffect shows the effect sprite, fades and scales it over 1 s, then
 * hides it.
 */
using UnityEngine;
using System.Collections;

public class PointScript : MonoBehaviour {
	public Transform myTr;
	public PointScript myScript;
	private Vector3 StartPosition, StartScale, StartEffectScale;
	private Color CurColor;
	private float MaxTimer = 0.4f, MaxTimerEffect = 1f;
	private AnimationCurve
		PathPosition,
		PathScale,
		EffectAlpha,
		EffectScale;
	public SpriteRenderer mySprite;
	public Transform mySpriteTransform, Mylabel;

	void OnEnable ()
	{
		myTr = transform;
		// The rest pose is captured once per enable, so restarting the bounce mid-run cannot shift
		// where the point settles.
		StartPosition = myTr.localPosition;
		StartScale = myTr.localScale;
		// The effect sprite is placed at the point's own local coordinates, 0.05 lower on y.
		mySpriteTransform.localPosition = new Vector3 (myTr.localPosition.x,
			myTr.localPosition.y - 0.05f, 
			myTr.localPosition.z);

		StartEffectScale = new Vector3 (2f, 2f, 0f);

		CurColor = mySprite.color;
		ParamAnimationCurves ();
	}

	public void ParamAnimationCurves ()
	{
		PathPosition = test._test.PathPosition;
		PathScale = test._test.PathScale;
		EffectAlpha = test._test.EffectAlpha;
		EffectScale = test._test.EffectScale;
	}

	public void StartPointAnim ()
	{
		// The coroutines run by name, so StopCoroutine can cancel running copies before the
		// restart.
		StopCoroutine ("pointAnim");
		StopCoroutine ("pointEffect");
		MenuCore._Menu_core._audio.PointClickSound ();
		StartCoroutine ("pointAnim");
		StartCoroutine ("pointEffect");
	}

	IEnumerator pointAnim ()
	{
		float curTime = 0f;
		while (curTime < MaxTimer) 
		{
			Vector3 myUpPosition = new Vector3 (StartPosition.x, StartPosition.y + PathPosition.Evaluate (curTime), StartPosition.z);
			// x and y both take the curve value directly, so PathScale holds absolute scale values
			// rather than multipliers.
			Vector3 myScale = new Vector3 (PathScale.Evaluate (curTime), PathScale.Evaluate (curTime), StartScale.z);
			myTr.localScale = myScale;
			myTr.localPosition = myUpPosition;
			yield return new WaitForSeconds (0.01f);
			curTime += Time.deltaTime;
		}
		myTr.localPosition = StartPosition;
		myTr.localScale = StartScale;
	}

	IEnumerator pointEffect ()
	{
		mySpriteTransform.localScale = StartEffectScale;
		// The effect appears at alpha 0.7 first; the loop then drives alpha from EffectAlpha.
		mySprite.color = new Color (mySprite.color.r, mySprite.color.g, mySprite.color.b, 0.7f);
		mySpriteTransform.gameObject.SetActive (true);
		float curTime = 0f;
		while (curTime < MaxTimerEffect) 
		{
			CurColor = new Color (mySprite.color.r, mySprite.color.g, mySprite.color.b, EffectAlpha.Evaluate (curTime));
			Vector3 myEffectScale = new Vector3 (EffectScale.Evaluate (curTime), EffectScale.Evaluate (curTime), StartScale.z);
			mySpriteTransform.localScale = myEffectScale;
			mySprite.color = CurColor;
			yield return new WaitForSeconds (0.01f);
			curTime += Time.deltaTime;
		}
		mySpriteTransform.gameObject.SetActive (false);
		// The final colour keeps the last alpha evaluated in the loop.
		mySprite.color = CurColor;
		mySpriteTransform.localScale = StartEffectScale;
	}
	

}
