/*
 * Screen measures of scene objects for the screen helpers.
 */
using UnityEngine;

public static class PreviewScreenUtil {

	/// <summary>
	/// The object's renderer bounds as seen by the main camera, in pixels: the rectangle around its
	/// eight projected corners.
	/// </summary>
	public static Rect getObjectBounds(GameObject go) {
		Bounds bounds = go.GetComponent<Renderer>().bounds;
		Vector3 min = bounds.min, max = bounds.max;
		float left = float.MaxValue, bottom = float.MaxValue, right = float.MinValue, top = float.MinValue;
		for (int i = 0; i < 8; i++) {
			Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
			Vector3 onScreen = Camera.main.WorldToScreenPoint(corner);
			left = System.Math.Min(left, onScreen.x);
			right = System.Math.Max(right, onScreen.x);
			bottom = System.Math.Min(bottom, onScreen.y);
			top = System.Math.Max(top, onScreen.y);
		}
		return new Rect(left, bottom, right - left, top - bottom);
	}
}
