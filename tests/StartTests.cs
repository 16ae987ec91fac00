/*
 * Plays level 1 end to end by feeding Player a script of menu calls and drags, then checks the
 * printed screens and the stars saved in PlayerPrefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void PlayerPlaysLevelOneToAWinAndSavesItsStars() {
		Scene scene = Game.Start();
		// Each drag covers five cell indices in a row, filling rows 0 to 4 in turn.
		string script = "MenuCore.OpenPacksMenu\nMenuCore.ChangePackLevels 0\nlevel 1\n" +
			"drag 0 1 2 3 4\ndrag 5 6 7 8 9\ndrag 10 11 12 13 14\ndrag 15 16 17 18 19\ndrag 20 21 22 23 24\nMenuCore.BackFromeGamePlay\n";
		string shown = Game.Printed(() => Player.Run(scene, new StringReader(script)));
		Assert.StartsWith("[main]", shown);
		Assert.Contains("[levels]\n  pack: Easy Pack", shown);
		Assert.Contains("1aaa1\n  2bbb2\n  3ccc3\n  4ddd4\n  5eee5", shown);
		Assert.Contains("  window: Level complete", shown);
		Assert.Contains("levels: 1*** 2 3", shown);
		// The stored "1,3:" matches the "1***" shown in the level list for level 1.
		Assert.Equal("1,3:", PlayerPrefs.GetString("Easy_Pack"));
	}
}
