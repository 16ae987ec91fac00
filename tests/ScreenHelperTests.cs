/*
 * Tests for the screen-fitting helpers: width fitting by XScaleModifayer, anchor placement by
 * ScreenPlacement, a per-object material from SA_Texture, and the static text of SA_StatusBar.
 * Shown resets Engine and builds a new main camera and a new rendered object on each call, so each
 * scenario inside a test starts from a fresh scene. The static camera field keeps the camera from
 * the most recent call, which the placement test uses to project positions back to screen pixels.
 */
using UnityEngine;
using Xunit;

public class ScreenHelperTests {
	static Camera camera;

	/// <summary>
	/// The camera sits at z -10 and the object at z - 10, so the object is z units in front of the
	/// camera (10 by default); the x scale sets its starting width and the z scale of 0 makes it
	/// flat.
	/// </summary>
	static GameObject Shown(float width, float z = 10) {
		Engine.Reset();
		GameObject cam = new GameObject("camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -10);
		camera = cam.AddComponent<Camera>();
		GameObject go = new GameObject("shown");
		go.transform.position = new Vector3(0, 0, z - 10);
		go.transform.localScale = new Vector3(width, 1, 0);
		go.AddComponent<MeshRenderer>().material = new Material("own");
		return go;
	}

	/// <summary>
	/// Every width assertion uses the same bounds measure from PreviewScreenUtil.getObjectBounds.
	/// </summary>
	static float Width(GameObject go) => PreviewScreenUtil.getObjectBounds(go).width;

	[Fact]
	public void XScaleFitsAShareOfTheScreenWidth() {
		GameObject go = Shown(4);
		XScaleModifayer fit = go.AddComponent<XScaleModifayer>();
		fit.XMaxSize = 20;
		Engine.Load();
		Assert.Equal(216f, Width(go), 1);
		// After a frame the width is back at 216, so the fit is applied again each frame and not
		// only on load.
		go.transform.localScale = new Vector3(8, 1, 0);
		Engine.Frame();
		Assert.Equal(216f, Width(go), 1);

		go = Shown(4);
		fit = go.AddComponent<XScaleModifayer>();
		// With calulateStartOnly the fit runs once on load, so the later x scale of 8 is left as
		// set.
		fit.calulateStartOnly = true;
		fit.XMaxSize = 20;
		Engine.Load();
		Assert.Equal(216f, Width(go), 1);
		go.transform.localScale = new Vector3(8, 1, 0);
		Engine.Frame();
		Assert.Equal(8f, go.transform.localScale.x);

		go = Shown(0.5f);
		// With scaleDownOnly an object that is already small keeps its 0.5 x scale and is not
		// enlarged.
		go.AddComponent<XScaleModifayer>().scaleDownOnly = true;
		Engine.Load();
		Assert.Equal(0.5f, go.transform.localScale.x);
	}

	[Fact]
	public void PlacementPutsAnObjectAtEachAnchorWithItsOffset() {
		GameObject go = Shown(1);
		var offset = new Vector2(20, 10);
		(ScreenPosition anchor, float x, float y)[] expected = {
			(ScreenPosition.UpperLeft, 20, 1910), (ScreenPosition.UpperMiddle, 560, 1910), (ScreenPosition.UpperRight, 1060, 1910),
			(ScreenPosition.Left, 20, 950), (ScreenPosition.Middle, 560, 950), (ScreenPosition.Right, 1060, 950),
			(ScreenPosition.LowerLeft, 20, 10), (ScreenPosition.LowerMiddle, 560, 10), (ScreenPosition.LowerRight, 1060, 10),
		};
		// The table fits a 1080 by 1920 screen: the x offset 20 is added for left and middle
		// anchors and subtracted for right ones (1080 - 20 = 1060), and the y offset 10 is
		// subtracted for upper and middle rows (1920 - 10 = 1910) and added for the lower row.
		foreach (var e in expected) {
			go.ScreenPlacement(e.anchor, offset);
			Vector3 onScreen = camera.WorldToScreenPoint(go.transform.position);
			Assert.Equal(e.x, onScreen.x, 1);
			Assert.Equal(e.y, onScreen.y, 1);
			// The depth stays 10, so placement moves the object only within the plane at its
			// current distance from the camera.
			Assert.Equal(10f, onScreen.z, 3);
		}
		// With an explicit camera, Middle centres the object on that camera's x of 100 rather than
		// on the main camera's.
		Camera other = new GameObject("other").AddComponent<Camera>();
		other.transform.position = new Vector3(100, 0, -10);
		go.transform.ScreenPlacement(ScreenPosition.Middle, other);
		Assert.Equal(100f, go.transform.position.x, 3);
	}

	[Fact]
	public void TextureBelongsToTheObjectAlone() {
		GameObject go = Shown(1);
		Material shared = go.GetComponent<Renderer>().material;
		shared.mainTexture = new Texture2D(1, 1);
		SA_Texture texture = go.AddComponent<SA_Texture>();
		Engine.Load();
		// On load SA_Texture gives the renderer its own material, which starts with the shared
		// material's texture; a later texture change reaches only that copy.
		Assert.NotSame(shared, go.GetComponent<Renderer>().material);
		Assert.Same(shared.mainTexture, texture.texture);
		Texture2D other = new Texture2D(1, 1);
		texture.texture = other;
		Assert.Same(other, go.GetComponent<Renderer>().material.mainTexture);
		Assert.NotSame(other, shared.mainTexture);
	}

	[Fact]
	public void StatusBarShowsTextOnBothMeshesAndIsEmptyWithoutOne() {
		Engine.Reset();
		Engine.Load();
		// With no bar in the scene the static setter has no effect, and the getter returns an
		// empty string.
		SA_StatusBar.text = "ignored";
		Assert.Equal("", SA_StatusBar.text);
		GameObject go = new GameObject("bar");
		SA_StatusBar bar = go.AddComponent<SA_StatusBar>();
		bar.title = new GameObject("title").AddComponent<TextMesh>();
		bar.shadow = new GameObject("shadow").AddComponent<TextMesh>();
		SA_StatusBar.text = "Level 3";
		Assert.Equal("Level 3", bar.shadow.text);
		Assert.Equal("Level 3", SA_StatusBar.text);
	}
}
