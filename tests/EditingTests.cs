/*
 * Tests the level editor on a loaded level. Each edit call acts on the block last set as
 * LineMacker's current block, so On must run before every call. The grid text and the placed
 * objects are checked after adding and again after clearing.
 */
using UnityEngine;
using Xunit;

public class EditingTests {
	static ChangeColorPoints Editor => test._test.class_changeColorPoints;

	/// <summary>
	/// Sets the current block to the one stored under this key in Dictin_Blocks; the editor methods
	/// read that field.
	/// </summary>
	static Block On(int key) => LineMacker.line_Macker._blockClass = test._test.Dictin_Blocks[key.ToString()];

	[Fact]
	public void DotsWhiteDotsBridgesAndLockedZonesArePutOnTheCurrentBlockAndCleared() {
		Game.Level(0, 2);
		Editor.countForColor = 3;
		On(2);
		Editor.ThisChangeColorPoints();
		On(3);
		Editor.AddWhitePoint();
		On(7);
		Editor.AddBridge();
		On(8);
		Editor.AddLockedZone();
		Assert.Equal("1.3o./..+#./12.../...../....2", Game.Grid());
		Assert.Same(Editor.ListMaterials[3], test._test.Dictin_Blocks["2"].render.material);
		Assert.Equal(test._test.Dictin_Blocks["7"].block.transform.position.x, Editor.ListBridge[0].transform.position.x);
		Assert.True(Editor.ListLockedZones[0].activeSelf);

		On(3);
		Editor.ClearThisColorPoint();
		On(2);
		Editor.SearchCurTarget();
		Assert.False(test._test.Dictin_Blocks["2"].point.activeSelf);
		Editor.SearchCurBridge();
		Editor.SearchLockedZone();
		Assert.False(Editor.ListBridge[0].activeSelf);
		Assert.False(Editor.ListLockedZones[0].activeSelf);
		Assert.Equal("1..../...#./12.../...../....2", Game.Grid());
	}
}
