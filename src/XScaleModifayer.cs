/*
 * Scales an object so its bounds width, as reported by PreviewScreenUtil, equals XMaxSize percent
 * of the screen width. It does this once on Awake, and then every physics step unless
 * calulateStartOnly is set.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {

	public bool scaleDownOnly;
	public bool calulateStartOnly;
	public float XMaxSize = 10;

	public XScaleModifayer(){}

	void Awake () {
		Calculate ();	
	}

	void FixedUpdate(){
		if(!calulateStartOnly){
			Calculate();	
		}
	}



	public void Calculate(){

		Rect curBounds = PreviewScreenUtil.getObjectBounds (this.gameObject);

		float screenWX = Screen.width/100f * XMaxSize;

		if(curBounds.width < screenWX && scaleDownOnly){
			return;
		}

		// Example: a 1080-pixel screen with XMaxSize 10 gives 108. A bounds width of 216 gives k =
		// 0.5, so localScale halves.
		float k = screenWX/curBounds.width;

		this.transform.localScale *= k;

	}

}
