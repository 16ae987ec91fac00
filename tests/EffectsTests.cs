/*
 * Checks timed visual effects by advancing game time with Engine.Frames and sampling transforms,
 * colours and UI values part way through and after each effect ends. The part-way checks only
 * bound a value in a range, while the end checks demand the exact resting state. A few tests build
 * objects by hand instead of loading a level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests {
	static MenuCore Menu => MenuCore._Menu_core;

	[Fact]
	public void DotTapRisesScalesAndFlashesThenSettles() {
		Game.Level(0, 1);
		PointScript dot = test._test.Dictin_Blocks["0"].PointScript;
		Vector3 start = dot.transform.localPosition;
		// Printed captures console output, and the sound shows up there as a line; 0.2 s falls
		// part way through the rise.
		string shown = Game.Printed(() => { dot.StartPointAnim(); Engine.Frames(0.2f); });
		Assert.Contains("sound: point", shown);
		Assert.True(dot.transform.localPosition.y > start.y + 0.3f);
		Assert.True(dot.transform.localScale.x > 1.2f);
		Assert.True(dot.mySpriteTransform.gameObject.activeSelf);
		// One more second is past the end of the effect, so position and scale must be back
		// exactly at their start values and the flash sprite hidden.
		Engine.Frames(1);
		Assert.Equal(start, dot.transform.localPosition);
		Assert.Equal(Vector3.one, dot.transform.localScale);
		Assert.False(dot.mySpriteTransform.gameObject.activeSelf);
	}

	[Fact]
	public void LineSpritesMoveForwardThenGoBackOrFadeAndTheirParentGoes() {
		Scene scene = Game.Level(0, 1);
		Game.Run(scene, "drag 0 1 2 3");
		// ListBungParent holds the line's pieces in order; parents 1 and 2 are driven by hand
		// while parent 0 is left alone as a control.
		var parents = test._test.Dictin_ColorPoints["1"].ListBungParent;
		bungee sprite = parents[1].ListLittleSprites[5];
		Vector3 start = sprite.transform.localPosition;
		parents[1].MoveForward();
		Engine.Frames(0.2f);
		Assert.True(sprite.transform.localPosition.y > start.y);
		Engine.Frames(0.5f);
		// Compared to three decimal places: after 0.7 s in total, the forward move has settled
		// back to its starting height.
		Assert.Equal(start.y, sprite.transform.localPosition.y, 3);
		parents[1].MoveBack();
		parents[2].AlphaInZero();
		Engine.Frames(0.2f);
		Assert.True(parents[2].ListLittleSprites[5].SprRenderer.color.a < 0.5f);
		Engine.Frames(0.5f);
		// Compared with == so that a destroyed object counts as null, as in Unity; MoveBack and
		// AlphaInZero both end by destroying their parent.
		Assert.True(parents[1] == null);
		Assert.True(parents[2] == null);
		Assert.True(parents[0] != null);
	}

	[Fact]
	public void BridgeTurnsWhileActive() {
		Game.Level(1, 1);
		// TrEffect is the transform whose z angle the bridge turns.
		Transform effect = test._test.class_changeColorPoints.ListBridge[0].GetComponent<Bridge>().TrEffect;
		Engine.Frames(0.5f);
		float early = effect.localEulerAngles.z;
		Engine.Frames(2.5f);
		Assert.NotEqual(early, effect.localEulerAngles.z);
		// After the bridge is switched off, the angle must not change for a full second, so the
		// turning only runs while the bridge is active.
		test._test.class_changeColorPoints.ListBridge[0].SetActive(false);
		float stopped = effect.localEulerAngles.z;
		Engine.Frames(1);
		Assert.Equal(stopped, effect.localEulerAngles.z);
	}

	[Fact]
	public void BlocksDropThenRiseBackAlongTheirUp() {
		Scene scene = Game.Level(0, 1);
		Game.Run(scene, "MenuCore.BackFromeGamePlay");
		// LevelButtons[1] loads level 2 through its button, which starts the blocks' drop.
		scene.LevelButtons[1].LoadLvl();
		Transform block = test._test.Dictin_Blocks["7"].block.transform;
		// Key 7 is column 7 mod 5 = 2, so x is 2.5 × 2. The block starts 5.2 below and two seconds
		// later lies within 0.21 of height 0.
		Assert.Equal(-5.2f, block.position.y, 3);
		Engine.Frames(2);
		Assert.InRange(block.position.y, -0.21f, 0.01f);
		Assert.Equal(2.5f * 2, block.position.x, 3);
	}

	[Fact]
	public void CameraLooksAtThePlatformCentre() {
		Game.Start();
		// World point (5, 0, -5) is the platform centre, and it must project to the middle of the
		// screen within one decimal place.
		Vector3 centre = Camera.main.WorldToScreenPoint(new Vector3(5, 0, -5));
		Assert.Equal(Screen.width / 2f, centre.x, 1);
		Assert.Equal(Screen.height / 2f, centre.y, 1);
	}

	[Fact]
	public void CombineJoinsChildMeshesAndHidesTheChildren() {
		Engine.Reset();
		GameObject root = new GameObject("combined");
		root.AddComponent<Combine>();
		foreach (float x in new[] { 1f, 3f }) {
			GameObject child = new GameObject("part");
			child.transform.SetParent(root.transform, false);
			child.transform.localPosition = new Vector3(x, 0, 0);
			child.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up } };
		}
		// Load starts the Combine component, and the single frame lets it run.
		Engine.Load();
		Game.Printed(() => Engine.Frame());
		// Each child mesh has vertices (0,0,0) and (0,1,0). Combining applies each child's offset,
		// x = 1 then x = 3, in child order, which gives four vertices.
		Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(3, 0, 0), new Vector3(3, 1, 0) }, root.GetComponent<MeshFilter>().mesh.vertices);
		Assert.True(root.activeSelf);
		// Skip(1) drops the root, which GetComponentsInChildren returns first.
		Assert.All(root.transform.GetComponentsInChildren<Transform>().Skip(1), t => Assert.False(t.gameObject.activeSelf));
		Assert.NotNull(root.GetComponent<MeshRenderer>());
	}

	[Fact]
	public void PlaneEffectPlaysOneOfFiveEveryTenSeconds() {
		Scene scene = Game.Start();
		// GetComponentsInChildren leaves out inactive objects by default, so this counts the
		// active effects, minus the holder itself.
		int Playing() => scene.PlaneEffects.GetComponentsInChildren<Transform>().Length - 1;
		Assert.Equal(1, Playing());
		scene.PlaneEffects.GetComponentsInChildren<Transform>()[1].gameObject.SetActive(false);
		// Game.Start has already run one second. With the playing effect switched off, none plays
		// at 9.9 s, and one has started again by 10.1 s.
		Engine.Frames(8.9f);
		Assert.Equal(0, Playing());
		Engine.Frames(0.2f);
		Assert.Equal(1, Playing());
	}

	[Fact]
	public void ButtonShrinksWithItsSoundOnPressAndComesBackOnRelease() {
		Scene scene = Game.Level(0, 1);
		ButtonSize button = scene.LevelButtons[4].GetComponent<ButtonSize>();
		// A press scales the button to 0.9 and prints its sound, release restores scale 1, and
		// with PlaySound off a press prints no sound.
		Assert.Contains("sound: button", Game.Printed(() => button.OnPointerDown(null)));
		Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), button.transform.localScale);
		button.OnPointerUp(null);
		Assert.Equal(Vector3.one, button.transform.localScale);
		button.PlaySound = false;
		Assert.DoesNotContain("sound:", Game.Printed(() => button.OnPointerDown(null)));
	}

	[Fact]
	public void PercentAndStarsCountUpAndDown() {
		Game.Start();
		Menu.PercentTextChange(45);
		Menu.StarsImageChange(45);
		Engine.Frames(0.1f);
		// At 0.1 s the text shows some value strictly between 0 and 45, and one second later it
		// reads exactly 45%.
		Assert.InRange(int.Parse(Menu.percentText.text.TrimEnd('%')), 1, 44);
		Engine.Frames(1);
		Assert.Equal("45%", Menu.percentText.text);
		// Each star covers 33 percent, so 45 gives a full first star and a second star holding 12
		// of 33, about 0.36.
		Assert.InRange(Menu.ListStarsImage[0].fillAmount, 0.9f, 1f);
		Assert.InRange(Menu.ListStarsImage[1].fillAmount, 0.3f, 0.37f);
		// Counting down works the same way, from 45% to 20% and from filled stars to all at 0.
		Menu.PercentTextChange(20);
		Menu.StarsImageChange(0);
		Engine.Frames(1);
		Assert.Equal("20%", Menu.percentText.text);
		Assert.All(Menu.ListStarsImage, s => Assert.Equal(0f, s.fillAmount));
	}
}
