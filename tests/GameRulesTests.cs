/*
 * Tests game rules by calling methods directly with hand-made Block objects or filled block
 * dictionaries instead of dragging. Covered are the case number SearchCondition picks, the
 * completion percent, star fill, stars saved per level and the star lock on the next level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameRulesTests {
	static MenuCore Menu => MenuCore._Menu_core;

	/// <summary>
	/// Builds a bare block; only its tag and colour number are set.
	/// </summary>
	static Block Block(string tag = "Untagged", int colour = 0) => new Block { block = new GameObject("block") { tag = tag }, NumberOfColor = colour };

	[Fact]
	public void SearchConditionPicksTheFunctionForTheBlockUnderTheFinger() {
		Engine.Reset();
		LineMacker lines = new GameObject("lines").AddComponent<LineMacker>();
		Block start = Block("Point", 1), bridge = Block("Bridge"), own = Block(colour: 1), other = Block(colour: 2);
		lines.curColorPoint = new ColorPoint();
		lines.curColorPoint._DictinBlocks[0] = start;
		lines.curColorPoint._DictinBlocks[1] = own;
		// SearchCondition reads LineMacker's current block and the current colour point's blocks,
		// so both are set before each call.
		int Condition(Block b) { lines._blockClass = b; return lines.SearchCondition(); }

		// A locked zone gives 0 even on the start dot's object, and the white-dot flag gives 5.
		// Another dot gives 4, a bridge or a plain block gives 1, a block of the line's own colour
		// gives 3, and another colour gives 6.
		Assert.Equal(0, Condition(new Block { block = start.block, LockedZone = true }));
		Assert.Equal(5, Condition(new Block { block = start.block, ImWhitePoint = true }));
		Assert.Equal(4, Condition(Block("Point", 1)));
		Assert.Equal(1, Condition(bridge));
		Assert.Equal(3, Condition(own));
		Assert.Equal(6, Condition(other));
		Assert.Equal(1, Condition(Block()));
		// Once the bridge is part of the line and a same-colour block follows it, touching the
		// bridge gives 3 like any block of the line.
		lines.curColorPoint._DictinBlocks[2] = bridge;
		lines.curColorPoint._DictinBlocks[3] = Block(colour: 1);
		Assert.Equal(3, Condition(bridge));
	}

	[Fact]
	public void PercentRoundsDownAndCountsNinetyAsFull() {
		Game.Start();
		int Percent(int ready, int all) {
			test._test.Dictin_Blocks.Clear();
			for (int i = 0; i < all; i++) test._test.Dictin_Blocks[i.ToString()] = new Block { bool_ImReady = i < ready };
			return Menu.FindPercentComplete();
		}
		// 3 of 7 is 42.86, floored to 42, and 89 of 100 stays 89, but 9 of 10 is 90 and is
		// reported as 100.
		Assert.Equal(42, Percent(3, 7));
		Assert.Equal(89, Percent(89, 100));
		Assert.Equal(100, Percent(9, 10));
		Assert.Equal(0, Percent(0, 25));
	}

	[Fact]
	public void StarsFillAThirdOfThePercentEach() {
		Game.Start();
		float[] Stars(float percent) { Menu.StarsImageChange(percent); return Menu.ListStartsParam.Select(p => p.completeSize).ToArray(); }
		// At 50 the first star is full and the second holds 50 − 33 = 17 of 33. 100 fills all
		// three stars and 0 fills none.
		Assert.Equal(new[] { 1f, 17f / 33, 0 }, Stars(50));
		Assert.Equal(new[] { 1f, 1, 1 }, Stars(100));
		Assert.Equal(new[] { 0f, 0, 0 }, Stars(0));
		// WinGameCountStars reads the fill just set: at 66 two stars are full, and at 99 all three
		// are.
		Stars(66);
		Assert.Equal(2, new SaveInPlayerPrefs().WinGameCountStars());
		Stars(99);
		Assert.Equal(3, new SaveInPlayerPrefs().WinGameCountStars());
	}

	[Fact]
	public void SavedStarsKeepTheBestResultPerLevel() {
		Game.Start(() => PlayerPrefs.SetString("Hard_Pack", "1,2:"));
		Menu.CurPackageName = "Hard_Pack";
		void Win(int level, float percent) {
			Menu.curLvlNumber = level;
			Menu.StarsImageChange(percent);
			var save = new SaveInPlayerPrefs();
			save.Dictin_PlayerPrefsAdd();
			save.LoockForAddNew();
		}
		// The save holds one "level,stars:" entry per level. A new level is appended, a lower
		// result leaves the entry unchanged, and a higher one replaces it in place.
		Win(2, 40);
		Assert.Equal("1,2:2,1:", PlayerPrefs.GetString("Hard_Pack"));
		Win(1, 10);
		Assert.Equal("1,2:2,1:", PlayerPrefs.GetString("Hard_Pack"));
		Win(2, 100);
		Assert.Equal("1,2:2,3:", PlayerPrefs.GetString("Hard_Pack"));
	}

	[Fact]
	public void NextLevelStopsAtAPageLockedByStars() {
		Scene scene = Game.Level(0, 30);
		// With no saved stars the arrow from level 30 does not move.
		Game.Run(scene, "MenuCore.AroowButtonChangeLevel 1");
		Assert.Equal(30, Menu.curLvlNumber);
		// 15 levels at 3 stars give 45 stars, enough to pass to 31; the next lock shows 45 of 120.
		scene = Game.Level(0, 30, () => PlayerPrefs.SetString("Easy_Pack", Game.ThreeStars(15)));
		Game.Run(scene, "MenuCore.AroowButtonChangeLevel 1");
		Assert.Equal(31, Menu.curLvlNumber);
		Assert.Equal("45", Menu.CurStarsInPack\u0430ge.text);
		Assert.True(Menu.ConditionForNextLeve(61));
		Assert.True(Menu.ConditionForNextLeve(91));
		Assert.Equal("45/120", ChangeLevel.changeLeveL.LockedLevelsImg[1].NeedStars.text);
	}
}
