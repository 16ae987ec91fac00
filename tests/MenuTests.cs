/*
 * Menu tests. Each starts the game with chosen PlayerPrefs values, moves between screens with
 * player commands, and checks what the menus show and save. Game.Start already runs one second
 * after load, so anything done at start has happened. Sound, labels, themes, packs and banners are
 * all read from those saved values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	static MenuCore Menu => MenuCore._Menu_core;

	[Fact]
	public void StartSetsUpBillingAdsThemeSoundAndLabelsAsSaved() {
		// The prefs are written in the callback, which runs after the reset and before the scene
		// is built.
		Scene scene = Game.Start(() => {
			PlayerPrefs.SetInt("Themes", 2);
			PlayerPrefs.SetString("LockedThems", "1,0,1,0,0");
			PlayerPrefs.SetInt("SoundOnOff", 1);
			PlayerPrefs.SetInt("LableOnOff", 0);
		});
		// Start sets up billing and ads. Saved theme 2 sets the theme name and the dot prefab
		// mesh, sound value 1 disables audio source 0, and label value 0 shows ListLabeleOnOff[0].
		Assert.True(GoogleBillingManager.isInited);
		Assert.True(GoogleAdMobManager.GetInstance().IsAdsReady());
		Assert.Equal("Hexagon", Menu.SettingsThemeName.text);
		Assert.Same(Menu.ListMestThem[2], test._test.class_changeColorPoints.ListPrefabsColorPoints[0].GetComponent<MeshFilter>().mesh);
		Assert.False(Menu.ListAudioSourse[0].enabled);
		Assert.True(Menu.ListLabeleOnOff[0].activeSelf);
		Assert.True(scene.Main.activeSelf);
		Assert.Equal(1, scene.Screens.Count(s => s.activeSelf));

		// A saved Ads value of 1 leaves ads not ready.
		Game.Start(() => PlayerPrefs.SetInt("Ads", 1));
		Assert.False(GoogleAdMobManager.GetInstance().IsAdsReady());
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensAndBackGoesUpToQuit() {
		Scene scene = Game.Start();
		// Single fails unless exactly one screen is active.
		GameObject Shown() => scene.Screens.Single(s => s.activeSelf);
		Game.Run(scene, "MenuCore.OpenSettingsMenu", "MenuCore.OpenThemesMenu");
		Assert.Same(scene.Themes, Shown());
		// Escape goes up one screen at a time: themes to settings, gameplay to levels with the
		// blocks cleared, then packs and main, and from main it asks the application to quit.
		Game.Run(scene, "escape");
		Assert.Same(scene.Settings, Shown());
		Game.Run(scene, "escape", "MenuCore.OpenPacksMenu", "MenuCore.ChangePackLevels 1", "level 1");
		Assert.Same(scene.Gameplay, Shown());
		Game.Run(scene, "escape");
		Assert.Same(scene.Levels, Shown());
		Assert.Empty(test._test.Dictin_Blocks);
		Game.Run(scene, "escape", "escape");
		Assert.Same(scene.Main, Shown());
		Assert.False(Application.QuitRequested);
		Game.Run(scene, "escape");
		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void PacksScreenShowsCountsLocksAndBanners() {
		Scene scene = Game.Start(() => {
			PlayerPrefs.SetString("Normal_Pack", "1,3:2,1:");
			PlayerPrefs.SetString("LockedPacks", "0,1,0");
			PlayerPrefs.SetInt("Banner2", 1);
		});
		Game.Run(scene, "MenuCore.OpenPacksMenu");
		// Two saved levels show 2/120 and a pack with no save shows 0/120. LockedPacks "0,1,0"
		// shows pack 0 locked and pack 1 open.
		Assert.Equal("2/120", Menu.ListPackCountLevels[1].text);
		Assert.Equal("0/120", Menu.ListPackCountLevels[0].text);
		Assert.True(Menu.ListScriptsPacks[0].LockedImg.activeSelf);
		Assert.True(Menu.ListScriptsPacks[1].OpenImage.activeSelf);

		// Locked pack 5 prints an unpaid purchase request and the packs screen stays open. Pack 6
		// opens, and its name text keeps a trailing space.
		Assert.Contains("purchase: bonus_pack_1 not paid", Game.Run(scene, "MenuCore.ChangePackLevels 5"));
		Assert.True(scene.Packs.activeSelf);
		Game.Run(scene, "MenuCore.ChangePackLevels 6");
		Assert.Equal("Bonus Pack 2 ", ChangeLevel.changeLeveL.PuckName.text);
		Game.Run(scene, "escape", "MenuCore.ChangePackLevels 3");
		// Pack 3 shows the first banner. Pack 4, with Banner2 saved, shows neither banner, and its
		// pack name is Light_Pack.
		Assert.True(Menu.PackBanners[0].activeSelf);
		Game.Run(scene, "escape", "MenuCore.ChangePackLevels 4");
		Assert.False(Menu.PackBanners[0].activeSelf);
		Assert.False(Menu.PackBanners[1].activeSelf);
		Assert.Equal("Light_Pack", Menu.CurPackageName);
	}

	[Fact]
	public void LevelScreenNumbersButtonsShowsStarsAndPages() {
		Scene scene = Game.Start(() => PlayerPrefs.SetString("Easy_Pack", "1,3:3,2:"));
		Game.Run(scene, "MenuCore.OpenPacksMenu", "MenuCore.ChangePackLevels 0");
		ChangeLevel levels = ChangeLevel.changeLeveL;
		// Buttons are numbered 1 to 120. The saves "1,3" and "3,2" light 3, 0 and 2 stars on the
		// first three buttons, and level 3 uses the completed sprite. The total is 5 stars against
		// the 45 needed for the next page.
		Assert.Equal(Enumerable.Range(1, 120).Select(n => n.ToString()), scene.LevelButtons.Select(b => b.text.text));
		Assert.Equal(new[] { 3, 0, 2 }, scene.LevelButtons.Take(3).Select(b => b.ListStarsActive.Count(s => s.activeSelf)));
		Assert.Same(Menu.ButtonComplete, scene.LevelButtons[2].im_Script.sprite);
		Assert.Equal("5", Menu.CurStarsInPack\u0430ge.text);
		Assert.Equal("5/45", levels.LockedLevelsImg[0].NeedStars.text);
		Assert.Equal(120, test._test.LevelList5x5.Count);

		// The current page is the index of the lit page marker.
		int Page() => levels.ListActiveImage.FindIndex(g => g.activeSelf);
		// Two slides reach page 2 with the strip at x −2160, which is 1080 per page. Further
		// slides stop at page 3, and four slides back return to page 0.
		Game.Run(scene, "ChangeLevel.SlideLevels 1", "ChangeLevel.SlideLevels 1");
		Assert.Equal(2, Page());
		Assert.Equal(-2160f, levels.myRawImageTr.localPosition.x);
		Game.Run(scene, "ChangeLevel.SlideLevels 1", "ChangeLevel.SlideLevels 1");
		Assert.Equal(3, Page());
		Game.Run(scene, "ChangeLevel.SlideLevels -1", "ChangeLevel.SlideLevels -1", "ChangeLevel.SlideLevels -1", "ChangeLevel.SlideLevels -1");
		Assert.Equal(0, Page());
	}

	[Fact]
	public void SettingsSwitchSoundAndLabelsAndKeepThem() {
		Scene scene = Game.Start();
		Game.Run(scene, "MenuCore.OpenSettingsMenu", "MenuCore.SoundOnOff", "MenuCore.LabelsOnOff");
		// Each switch flips its saved value: sound goes to 1 and its audio source is disabled, and
		// labels go to 0. The level then plays without printing any sound and builds 10 timed
		// labels.
		Assert.False(Menu.ListAudioSourse[0].enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOff"));
		Assert.Equal(0, PlayerPrefs.GetInt("LableOnOff"));
		Assert.DoesNotContain("sound:", Game.Run(scene, "MenuCore.OpenPacksMenu", "MenuCore.ChangePackLevels 0", "level 1"));
		Assert.Equal(10, test._test.ListTimedLabels.Count);
		Game.Run(scene, "MenuCore.SoundOnOff");
		Assert.True(Menu.ListAudioSourse[0].enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOff"));

		PlayerPrefs.SetInt("LastThems", 0);
		// Run again with sound saved as 0, LastThemesChoes shows sound marker 1 and hides marker
		// 0.
		Menu.LastThemesChoes();
		Assert.True(Menu.ListSoundOnOff[1].activeSelf);
		Assert.False(Menu.ListSoundOnOff[0].activeSelf);
	}

	[Fact]
	public void AnOpenThemeIsAppliedAndSavedALockedOneAsksTheStore() {
		Scene scene = Game.Start(() => PlayerPrefs.SetString("LockedThems", "1,0,0,1,0"));
		Game.Run(scene, "MenuCore.OpenSettingsMenu", "MenuCore.OpenThemesMenu");
		// Theme 1 is locked in the saved value, so choosing it prints an unpaid purchase request
		// and the saved theme stays 0. Theme 3 is open and is saved, named, and applied to meshes,
		// line colours, textures, point effects and the selection marker.
		Assert.Contains("purchase: cyber_circle_theme not paid", Game.Run(scene, "MenuCore.ChangeTheme 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Themes"));
		Game.Run(scene, "MenuCore.ChangeTheme 3");
		ChangeColorPoints pieces = test._test.class_changeColorPoints;
		Assert.Equal(3, PlayerPrefs.GetInt("Themes"));
		Assert.Equal("Glamour", Menu.SettingsThemeName.text);
		Assert.Same(Menu.ListMestThem[3], pieces.ListPrefabsColorPoints[5].GetComponent<MeshFilter>().mesh);
		Assert.Equal(Menu.Themes.ListColorsForGlamour, test._test.ListColorLines);
		Assert.Same(Menu.Themes.Glamour[7], pieces.ListMaterials[7].mainTexture);
		Assert.Same(Menu.ListEffectPoints[3], pieces.ListPointEffects[0].sprite);
		Assert.True(Menu.ListScriptsThemes[3].SelectedThem.activeSelf);
		Assert.False(Menu.ListScriptsThemes[0].SelectedThem.activeSelf);
	}

	[Fact]
	public void LinksAndSharesAreOpened() {
		Scene scene = Game.Level(0, 1);
		string shown = Game.Run(scene, "MenuCore.MoreGamesLink", "MenuCore.LickeLink", "MenuCore.ReflexPackLink", "MenuCore.LightPackLink",
			"MenuCore.ShareProgressLevelComplete", "MenuCore.ShareCurStarsGet");
		// Every link and share is printed as an "open" or "share" line. The share texts carry the
		// level number, percent and stars.
		Assert.Contains("open: market://search?q=pub:Example Studio", shown);
		Assert.Contains("open: market://details?id=com.examplestudio.CyberDots", shown);
		Assert.Contains("open: market://details?id=" + Menu.game1BundleID, shown);
		Assert.Contains("open: market://details?id=" + Menu.game2BundleID, shown);
		Assert.Contains("share: I have completed 1 level with 0% Lets play with me !", shown);
		Assert.Contains("share: Oh I had 0stars! Lets play", shown);
	}

	[Fact]
	public void FocusRefreshesPackAndThemeButtons() {
		Scene scene = Game.Start();
		Game.Run(scene, "MenuCore.OpenPacksMenu");
		// Prefs changed while the game runs are read again on focus. Pack 2 and theme 1 then
		// report ImLocked with their price and lock images hidden, and the first banner is hidden.
		PlayerPrefs.SetString("LockedPacks", "0,0,1");
		PlayerPrefs.SetString("LockedThems", "1,1,0,0,0");
		Game.Run(scene, "focus");
		Assert.True(Menu.ListScriptsPacks[2].ImLocked());
		Assert.False(Menu.ListScriptsPacks[2].Price.activeSelf);
		Assert.True(Menu.ListScriptsThemes[1].ImLocked());
		Assert.False(Menu.ListScriptsThemes[1].LockedImg.activeSelf);
		Assert.False(Menu.PackBanners[0].activeSelf);
	}
}
