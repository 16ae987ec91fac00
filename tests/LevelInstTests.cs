/*
 * Tests LevelInst's neighbour rules on bare blocks placed by hand, then builds every level of
 * every pack. Blocks sit on a 2.5-unit grid with z as height. Side slots 1 to 4 are up, left, down
 * and right, and whether two blocks join also depends on height and on the turn of slope blocks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelInstTests {
	readonly LevelInst level = new LevelInst();

	/// <summary>
	/// xUnit creates a new instance for each test, so the engine is reset before every one.
	/// </summary>
	public LevelInstTests() { Engine.Reset(); }

	static Block At(float x, float y, float z, float turnZ = 0, string tag = "Untagged") {
		GameObject go = new GameObject("block");
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localEulerAngles = new Vector3(0, 0, turnZ);
		go.tag = tag;
		return new Block { block = go };
	}

	[Fact]
	public void BlocksBesideTakeTheirSideSlotsOnlyAtTheSameHeight() {
		Block centre = At(2.5f, 2.5f, 0), up = At(2.5f, 5, 0), down = At(2.5f, 0, 0), left = At(0, 2.5f, 0);
		// right sits 0.1 higher than centre, within the 0.2 tolerance, while lower is a full unit
		// below.
		Block right = At(5, 2.5f, 0.1f), diagonal = At(5, 5, 0), far = At(7.5f, 2.5f, 0), lower = At(2.5f, 5, -1);
		var blocks = new Dictionary<string, Block> { ["0"] = centre, ["1"] = up, ["2"] = down, ["3"] = left, ["4"] = right, ["5"] = far, ["6"] = diagonal };
		level.WhatBlockBeside(blocks);
		// The diagonal and far blocks are not direct sides of centre, so centre gets exactly the
		// four side slots.
		Assert.Equal(new[] { 1, 2, 3, 4 }, new SortedSet<int>(centre.Dictin_BesidesBlocks.Keys));
		Assert.True(up == centre.Dictin_BesidesBlocks[1], "up");
		Assert.True(left == centre.Dictin_BesidesBlocks[2], "left");
		Assert.True(down == centre.Dictin_BesidesBlocks[3], "down");
		Assert.True(right == centre.Dictin_BesidesBlocks[4], "right");
		Assert.True(far == right.Dictin_BesidesBlocks[4], "within 0.2 of the height");
		Assert.False(level.AddOrNot(lower, centre, 1));
		// ChekRUles is not symmetric: centre against itself, far or a new block above passes, but
		// up against centre fails.
		Assert.True(level.ChekRUles(centre, centre));
		Assert.True(level.ChekRUles(centre, far));
		Assert.True(level.ChekRUles(centre, At(2.5f, 5, 0)));
		Assert.False(level.ChekRUles(up, centre));
	}

	[Fact]
	public void SlopeBlocksJoinOnlyAlongTheirTurn() {
		Block slope = At(0, 5, -1, 90, "Descent"), slope270 = At(0, 5, -1, 270, "Descent"), flat = At(0, 2.5f, 0);
		// A turn of 90 or 270 gives slope type 1, and a turn of 0 gives type 2.
		Assert.Equal(1, level.FindDescentType(slope));
		Assert.Equal(1, level.FindDescentType(slope270));
		Assert.Equal(2, level.FindDescentType(At(0, 0, 0, 0, "Descent")));
		// The slope and the flat block join through slots 1 and 3 but not through 4 or 2, and two
		// slopes turned 90 and 270 join through slot 2.
		Assert.True(level.AddOrNot(slope, flat, 1));
		Assert.True(level.AddOrNot(flat, slope, 3));
		Assert.False(level.AddOrNot(slope, flat, 4));
		Assert.False(level.AddOrNot(flat, slope, 2));
		Assert.True(level.AddOrNot(slope, slope270, 2));
	}

	[Fact]
	public void EveryLevelOfEveryPackBuildsWithItsDotsInPairs() {
		Game.Level(0, 1);
		foreach (GameObject pack in MenuCore._Menu_core.ListPack) {
			// SortLevels fills LevelList5x5 with the pack's 120 levels, and RemoveZones clears
			// each level before the next is built.
			ChangeLevel.changeLeveL.SortLevels(pack.name);
			Assert.Equal(120, test._test.LevelList5x5.Count);
			for (int n = 1; n <= 120; n++) {
				test._test.RemoveZones(true);
				test._test._levelInts.LvlNumber = n;
				test._test._levelInts._lvlInstantiate(true);
				Assert.Equal("Level " + n, test._test.go_LvlNumber.text);
				// White dots are excluded; every other colour must appear on exactly two dots.
				var dots = test._test.Dictin_Blocks.Values.Where(b => b.block.tag == "Point" && !b.ImWhitePoint).GroupBy(b => b.NumberOfColor);
				Assert.True(dots.All(colour => colour.Count() == 2), pack.name + " level " + n + ": dots not in pairs");
			}
		}
	}
}
