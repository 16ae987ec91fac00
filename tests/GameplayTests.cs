/*
 * End-to-end play tests. Each opens a level through the menus, sends drag commands naming cells as
 * row × 5 + column, and checks the grid text, the percent label, saved progress and menu state.
 * Game.Run lets game time pass after every command, so animations finish between steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests {
	static MenuCore Menu => MenuCore._Menu_core;

	[Fact]
	public void DraggingDrawsShortensRestartsAndCrossesLines() {
		Scene scene = Game.Level(0, 1);
		// A drag from dot 0 through cells 1 and 2 to dot 3 fills the cells between the two dots,
		// and the percent label then reads 16%.
		Game.Run(scene, "drag 0 1 2 3");
		Assert.Equal("1aaa1/2...2/3...3/4...4/5...5", Game.Grid());
		Assert.Equal("16%", Menu.percentText.text);
		// Dragging back from 3 to 2 shortens the line by one cell.
		Game.Run(scene, "drag 3 2");
		Assert.Equal("1aa.1", Game.Grid().Substring(0, 5));
		// The second line crosses the first at cell 1, and the first line is cut from that point
		// on.
		Game.Run(scene, "drag 5 6 1");
		Assert.Equal("1b..1/2b..2", Game.Grid().Substring(0, 11));
		// A new drag from dot 5 replaces that dot's old line, so cell 1 is free again and the
		// percent falls to 12%.
		Game.Run(scene, "drag 5 11");
		Assert.Equal("1...1/2b..2/3b..3", Game.Grid().Substring(0, 17));
		Assert.Equal("12%", Menu.percentText.text);

		scene = Game.Level(0, 2);
		// The second drag reaches its partner dot at cell 10, so the trailing cell 15 is ignored
		// and stays with the first line.
		Game.Run(scene, "drag 11 16 15 20 21 22 23 24", "drag 0 5 10 15");
		Assert.Equal("1..../a..../12.../bb.../bbbb2", Game.Grid());
	}

	[Fact]
	public void BridgeLetsTwoLinesCrossAndLockedZoneStopsALine() {
		Scene scene = Game.Level(1, 1);
		// Both lines pass cell 12, the bridge, and both survive; the bridge cell is also recorded
		// among colour point 1's blocks.
		Game.Run(scene, "drag 10 11 12 13 14", "drag 2 7 12 17 22");
		Assert.Equal("3.24./3.b4./1a+a1/5.b6./5.26.", Game.Grid());
		Assert.True(test._test.Dictin_ColorPoints["1"]._DictinBlocks.ContainsValue(test._test.Dictin_Blocks["12"]));

		scene = Game.Level(1, 2);
		Game.Run(scene, "drag 10 11 12 13");
		// Substring(12, 5) is row 2 of the grid text. The line stops before the locked zone at
		// cell 12, so 12 and 13 are left as they were.
		Assert.Equal("3c#.4", Game.Grid().Substring(12, 5));
	}

	[Fact]
	public void WhiteDotTakesTheLineColourAndTheOtherDotTurnsWhite() {
		Scene scene = Game.Level(0, 3, () => PlayerPrefs.SetInt("LableOnOff", 0));
		Assert.Equal(8, test._test.ListTimedLabels.Count);
		// The line ends on the white dot at cell 4. That dot takes label "1", while the dot at 20
		// loses its label and takes material 0.
		Game.Run(scene, "drag 0 1 2 3 4");
		Assert.Equal("1aaa1/2...2/3...3/4...4/o....", Game.Grid());
		Block turned = test._test.Dictin_Blocks["4"], white = test._test.Dictin_Blocks["20"];
		Assert.Equal("1", turned.PointScript.Mylabel.GetComponent<TextMesh>().text);
		Assert.True(white.PointScript.Mylabel == null);
		Assert.Same(test._test.class_changeColorPoints.ListMaterials[0], white.render.material);
		// The line reaches its partner dot at 15, so the trailing cell 20 is ignored.
		Game.Run(scene, "drag 19 18 17 16 15 20");
		Assert.Equal("1aaa1/2...2/3...3/4ddd4/o....", Game.Grid());

		Game.Run(scene, "MenuCore.RestartLevel", "drag 5 6 7 8 9", "drag 0 1 2 3 4 8 13 12");
		Assert.Equal("1aaa1/2bbb2/3.bb3/4...4/o....", Game.Grid());
	}

	[Fact]
	public void SlopeLinesClimbAndDescend() {
		Scene scene = Game.Level(2, 1);
		// Cell 12 of this level is a slope tagged Descent.
		Assert.Equal("Descent", test._test.Dictin_Blocks["12"].block.tag);
		Game.Run(scene, "drag 0 5 10 15 20");
		Assert.Equal("12345/a..../a..../a..../12345", Game.Grid());
		string[] lines = test._test.Dictin_ColorPoints["1"].ListBungParent.Select(p => p.name).ToArray();
		// Along column 0 the pieces follow the height: flat, climb, descent, flat.
		Assert.Equal(new[] { "ParentSimple(Clone)", "ParentClimb1(Clone)", "ParentDescent2(Clone)", "ParentSimple(Clone)" }, lines);
	}

	[Fact]
	public void WinningAtFullPraisesHidesKeepPlayingAndSavesTheStars() {
		Scene scene = Game.Level(0, 1);
		string shown = Game.Run(scene, "drag 0 1 2 3 4", "drag 5 6 7 8 9", "drag 10 11 12 13 14", "drag 15 16 17 18 19", "drag 20 21 22 23 24");
		WinGameScript win = Menu.wingameScript;
		// At full completion the percent text has no "Compleating" line and the keep-playing
		// button is hidden. The other two buttons move to x −300 and 0, three stars are saved, and
		// an interstitial ad is printed.
		Assert.True(win.CurWindowTr.gameObject.activeSelf);
		Assert.DoesNotContain("Compleating", win.PercentText.text);
		Assert.False(win.ListButtons[0].gameObject.activeSelf);
		Assert.Equal(-300f, win.ListButtons[1].localPosition.x);
		Assert.Equal(0f, win.ListButtons[2].localPosition.x);
		Assert.Equal("1,3:", PlayerPrefs.GetString("Easy_Pack"));
		Assert.Contains("ad: interstitial", shown);
	}

	[Fact]
	public void WinningBelowNinetyShowsThePercentAndKeepPlayingResumesDrawing() {
		Scene scene = Game.Level(0, 2);
		// Joining both pairs ends the level at 36%. Below 90 the percent text and the keep-playing
		// button are shown, and one star is saved.
		Game.Run(scene, "drag 0 5 10", "drag 11 16 21 22 23 24");
		WinGameScript win = Menu.wingameScript;
		Assert.Equal("Compleating the level with 36%", win.PercentText.text);
		Assert.True(win.ListButtons[0].gameObject.activeSelf);
		Assert.Equal(0f, win.ListButtons[1].localPosition.x);
		Assert.Equal("2,1:", PlayerPrefs.GetString("Easy_Pack"));
		// While the win window is up, MenuIsActive is false. WinGameMenuBack hides the window and
		// sets the flag back to true so drawing can resume.
		Assert.False(LineMacker.line_Macker.MenuIsActive);

		Game.Run(scene, "WinGameScript.WinGameMenuBack");
		Assert.False(win.CurWindowTr.gameObject.activeSelf);
		Assert.True(LineMacker.line_Macker.MenuIsActive);
		string shown = Game.Run(scene, "drag 0 1 2 3 4 9 8 7 6 5 10");
		Assert.Equal("Compleating the level with 68%", win.PercentText.text);
		Assert.Equal("2,2:", PlayerPrefs.GetString("Easy_Pack"));
		Assert.DoesNotContain("ad: interstitial", shown);

		Game.Run(scene, "WinGameScript.MyEnable");
		Assert.False(win.CurWindowTr.gameObject.activeSelf);

		// Loading the level again and winning shows the window once more with the middle button at
		// x 0.
		scene = Game.Level(0, 2);
		Game.Run(scene, "drag 0 5 10", "drag 11 16 21 22 23 24");
		Assert.True(Menu.wingameScript.CurWindowTr.gameObject.activeSelf);
		Assert.Equal(0f, Menu.wingameScript.ListButtons[1].localPosition.x);
	}

	[Fact]
	public void RestartRebuildsTheLevelOnTheSamePlatform() {
		Scene scene = Game.Level(0, 3);
		Game.Run(scene, "drag 0 1 2 3 4");
		GameObject platform = test._test._platform;
		// Restart must reuse the same platform object, put the dots back as loaded, destroy every
		// line piece, and reset the percent and the input flag.
		Game.Run(scene, "MenuCore.RestartLevel");
		Assert.Same(platform, test._test._platform);
		Assert.Equal("1...o/2...2/3...3/4...4/1....", Game.Grid());
		Assert.True(Object.FindObjectOfType<bungeeParent>() == null);
		Assert.All(test._test.Dictin_ColorPoints.Values, p => Assert.Empty(p.ListBungParent));
		Assert.Equal("0%", Menu.percentText.text);
		Assert.True(LineMacker.line_Macker.MenuIsActive);
	}

	[Fact]
	public void ArrowsLoadTheNextLevelWithinThePackAndTheCooldown() {
		Scene scene = Game.Level(0, 1);
		Transform rig = Object.FindObjectOfType<Platform>().transform;
		// The second press comes inside the cooldown and is ignored, so after 1.2 s the level is
		// 2, not 3. Meanwhile the rig slides past x 10 and back to 0.
		Menu.AroowButtonChangeLevel(1);
		Menu.AroowButtonChangeLevel(1);
		Engine.Frames(0.2f);
		Assert.True(rig.localPosition.x > 10);
		Engine.Frames(1);
		Assert.Equal(2, Menu.curLvlNumber);
		Assert.Equal("1..../...../12.../...../....2", Game.Grid());
		Assert.Equal(0f, rig.localPosition.x);
		// Game.Run lets time pass between the two presses, so both count and the level returns to
		// 1.
		Game.Run(scene, "MenuCore.AroowButtonChangeLevel -1", "MenuCore.AroowButtonChangeLevel -1");
		Assert.Equal(1, Menu.curLvlNumber);
		scene = Game.Level(0, 120, () => PlayerPrefs.SetString("Easy_Pack", Game.ThreeStars(70)));
		// Level 120 is the last of the pack, so the arrow leaves it in place even with stars
		// saved.
		Game.Run(scene, "MenuCore.AroowButtonChangeLevel 1");
		Assert.Equal(120, Menu.curLvlNumber);
	}

	[Fact]
	public void BackTakesTheLevelDownAndShowsItsNewStars() {
		Scene scene = Game.Level(0, 1);
		Game.Run(scene, "drag 0 1 2 3 4", "drag 5 6 7 8 9", "drag 10 11 12 13 14", "drag 15 16 17 18 19", "drag 20 21 22 23 24");
		GameObject platform = test._test._platform;
		// Back destroys the platform, clears the blocks and line pieces, and shows the level list.
		// Level 1's button lights all three stars, the pack total shows 3, and the win window is
		// closed.
		string shown = Game.Run(scene, "MenuCore.BackFromeGamePlay");
		Assert.True(platform == null);
		Assert.Empty(test._test.Dictin_Blocks);
		Assert.True(Object.FindObjectOfType<bungeeParent>() == null);
		Assert.True(scene.Levels.activeSelf);
		Assert.All(scene.LevelButtons[0].ListStarsActive, s => Assert.True(s.activeSelf));
		Assert.Equal("3", Menu.CurStarsInPack\u0430ge.text);
		Assert.False(Menu.wingameScript.CurWindowTr.gameObject.activeSelf);
	}
}
