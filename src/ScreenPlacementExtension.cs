/*
 * Extension methods that move a GameObject or Transform so it sits at one of nine screen anchor
 * points, optionally offset by pixels. Every overload feeds DoScreenPlacement. When no camera is
 * passed it uses Camera.main, and when no offset is passed it uses zero. Only the position
 * changes; rotation and scale are left as they are.
 */
using UnityEngine;

public static class ScreenPlacementExtension{

	public static void ScreenPlacement(this GameObject target, ScreenPosition position){
		DoScreenPlacement (target.transform, position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera){
		DoScreenPlacement (target.transform, position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge){
		DoScreenPlacement (target.transform, position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
		DoScreenPlacement (target.transform, position, pixelsFromEdge, renderingCamera);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position){
		target.transform.DoScreenPlacement (position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera){
		target.transform.DoScreenPlacement (position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge){
		target.transform.DoScreenPlacement (position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
		target.transform.DoScreenPlacement (position, pixelsFromEdge, renderingCamera);
	}

	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
		Vector3 shouldBePosition = Vector3.zero;

		// ScreenToWorldPoint takes z as the distance in front of the camera. With the camera at z
		// -10 and the target at z 0, z is 10, so an unrotated camera looking down +z leaves the
		// object at its own depth.
		float z = -renderingCamera.transform.position.z + target.position.z;

		// Offset x moves inward from the left and right edges but moves rightward from the middle.
		// Offset y moves down from the upper row and the middle row, and moves up from the lower
		// row.
		switch(position){
		case ScreenPosition.UpperLeft:
			shouldBePosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, z));
			break;
		case ScreenPosition.UpperMiddle:
			shouldBePosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, z));
			break;
		case ScreenPosition.UpperRight:
			// Example on a 1080x1920 screen with offset (20,10): the screen point is (1060, 1910),
			// which is 20 pixels in from the right edge and 10 pixels down from the top.
			shouldBePosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, z));
			break;
		case ScreenPosition.Left:
			shouldBePosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, z));
			break;
		case ScreenPosition.Middle:
			// Screen.width/2 is integer division, so on a 1081-pixel-wide screen the centre is
			// taken as 540.
			shouldBePosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, z));
			break;
		case ScreenPosition.Right:
			shouldBePosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, z));
			break;
		case ScreenPosition.LowerLeft:
			shouldBePosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, z));
			break;
		case ScreenPosition.LowerMiddle:
			shouldBePosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, pixelsFromEdge.y, z));
			break;
		case ScreenPosition.LowerRight:
			shouldBePosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, z));
			break;
		}

		target.transform.position = shouldBePosition;
	}

}
