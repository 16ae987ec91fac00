/*
 * Tests the store, ads, lock strings, back navigation and click cooldown, each on a scene from
 * Game.Start. Results are checked through PlayerPrefs keys, the MenuCore and ad-manager
 * singletons, and text captured by Game.Printed.
 */
using UnityEngine;
using Xunit;

public class StoreTests {
	static MenuCore Menu => MenuCore._Menu_core;
	static GoogleAdMobManager Ads => GoogleAdMobManager.GetInstance();

	/// <summary>
	/// Sends a successful BillingResult straight to the purchase callback, so unlocking is tested
	/// without going through a purchase request.
	/// </summary>
	static void Paid(string sku) => AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(true, sku));

	[Fact]
	public void UnpaidPurchasesUnlockNothing() {
		Scene scene = Game.Start();
		string shown = Game.Run(scene, "MenuCore.RemoveAds", "MenuCore.PurchaseAllPacks", "MenuCore.PurchaseAllThemes",
			"MenuCore.SwitchPackPurchase 2", "MenuCore.SwitchThemePurchase 4");
		// Without a paid callback, each request is reported as not paid; for example,
		// SwitchPackPurchase 2 asks for bonus_pack_3 and SwitchThemePurchase 4 asks for
		// vintage_theme.
		foreach (string sku in new[] { "remove_ad", "buy_all_packs", "buy_all_themes", "bonus_pack_3", "vintage_theme" })
			Assert.Contains("purchase: " + sku + " not paid", shown);
		Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
		// The default arguments let these checks pass whether the key is missing or still holds
		// its starting value.
		Assert.Equal("0,0,0", PlayerPrefs.GetString("LockedPacks", "0,0,0"));
		Assert.Equal("1,0,0,0,0", PlayerPrefs.GetString("LockedThems", "1,0,0,0,0"));
		Assert.Contains("purchase: remove_ad not paid", Game.Printed(() => GoogleBillingManager.consume("remove_ad")));
	}

	[Fact]
	public void PaidPurchasesUnlockWhatWasBought() {
		Scene scene = Game.Start();
		Paid("bonus_pack_2");
		Paid("glamour_theme");
		// bonus_pack_2 sets index 1 of LockedPacks, and glamour_theme sets index 3 of LockedThems;
		// index 0 of the themes is open from the start.
		Assert.Equal("0,1,0", PlayerPrefs.GetString("LockedPacks"));
		Assert.Equal("1,0,0,1,0", PlayerPrefs.GetString("LockedThems"));
		Paid("buy_all_packs");
		Paid("buy_all_themes");
		Paid("remove_ad");
		Game.Run(scene, "focus", "MenuCore.OpenPacksMenu", "MenuCore.ChangePackLevels 7");
		Assert.Equal("Bonus_Pack_3", Menu.CurPackageName);
		Assert.True(Menu.ListScriptsThemes[4].ImLocked());
		Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
		// Consuming remove_ad leaves the Ads flag at 1.
		AndroidInAppPurchaseManager.ActionProductConsumed(new BillingResult(true, "remove_ad"));
		Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
	}

	[Fact]
	public void PurchasesFoundInTheInventoryAtStartAreApplied() {
		// The action passed to Game.Start adds hexagon_theme to the inventory before startup, and
		// the initial inventory check unlocks theme index 2.
		Game.Start(() => SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.Purchases.Add(new GooglePurchaseTemplate { SKU = "hexagon_theme" }));
		Assert.True(GoogleBillingManager.isInited);
		Assert.Equal("1,0,1,0,0", PlayerPrefs.GetString("LockedThems"));
	}

	[Fact]
	public void InterstitialShowsOnEveryOtherWinAndTheBannerComesBack() {
		Game.Start();
		Assert.True(Ads.IsAdsReady());
		Assert.Contains("shown at 10,20", Game.Printed(() => Ads.CreateBannerCustomPos(10, 20)));
		Assert.True(Ads.IsAdsOpened());
		Ads.BannerHide();
		Assert.False(Ads.IsAdsOpened());
		// Across four wins, two interstitials and two banner re-shows are printed, so the
		// interstitial fires on every other call.
		string shown = Game.Printed(() => { for (int win = 0; win < 4; win++) { Menu.FullsScreenADS(); Engine.Frame(); } });
		Assert.Equal(2, shown.Split("ad: interstitial").Length - 1);
		Assert.Equal(2, shown.Split("ad: banner " + Ads.banner1.id + " shown").Length - 1);
		Assert.Contains("ad: banner " + Ads.banner1.id + " shown at 30,40", Game.Printed(() => Ads.CreateBannerCustomPos(30, 40)));
		Ads.BannerDestrouy();
		Assert.False(Ads.IsAdsOpened());
		Assert.True(Ads.banner1 == null);
	}

	[Fact]
	public void RemovedAdsShowNoBannerAfterTheInterstitial() {
		Game.Start();
		Ads.CreateBannerCustomPos(0, 0);
		Ads.BannerHide();
		// An Ads value of 1 still lets the interstitial show but keeps the hidden banner from
		// returning.
		PlayerPrefs.SetInt("Ads", 1);
		string shown = Game.Printed(() => Ads.ShowInterstitialAd());
		Assert.Contains("ad: interstitial", shown);
		Assert.DoesNotContain("shown", shown);
	}

	[Fact]
	public void LockStringsOpenOneItemAtATime() {
		Game.Start();
		// Theme 0 starts open and pack 2 starts locked; each SetThems or SetPacks call writes a 1
		// at just its own index.
		Assert.Equal(1, Menu.LoadLockedThems(0));
		Assert.Equal(0, Menu.LoadLockedPacks(2));
		Menu.SetThems(4);
		Menu.SetPacks(2);
		Menu.SetPacks(0);
		Assert.Equal("1,0,0,0,1", PlayerPrefs.GetString("LockedThems"));
		Assert.Equal("1,0,1", PlayerPrefs.GetString("LockedPacks"));
		Assert.Equal(1, Menu.LoadLockedPacks(2));
		Assert.Equal(0, Menu.LoadLockedPacks(1));
	}

	[Fact]
	public void BackGoesUpOneScreenFromEach() {
		Scene scene = Game.Start();
		(MenuCore.ActivateMenu from, MenuCore.ActivateMenu to, GameObject screen)[] map = {
			(MenuCore.ActivateMenu.SettingsMenu, MenuCore.ActivateMenu.StartMenu, scene.Main),
			(MenuCore.ActivateMenu.ThemeMenu, MenuCore.ActivateMenu.SettingsMenu, scene.Settings),
			(MenuCore.ActivateMenu.PackMenu, MenuCore.ActivateMenu.StartMenu, scene.Main),
			(MenuCore.ActivateMenu.LevelMenu, MenuCore.ActivateMenu.PackMenu, scene.Packs),
		};
		foreach (var step in map) {
			// curActiveMenu is static, so setting it directly puts the menu on a given screen
			// before going back.
			MenuCore.curActiveMenu = step.from;
			Menu.SwitchMenuAnim();
			Assert.Equal(step.to, MenuCore.curActiveMenu);
			Assert.True(step.screen.activeSelf);
		}
	}

	[Fact]
	public void CoolDownLetsOneClickThroughEveryPointSevenSeconds() {
		Game.Start();
		// The first click passes and an immediate second is blocked; after 0.6 s it is still
		// blocked, and after a further 0.2 s it passes.
		Assert.False(Menu.CoolDown());
		Assert.True(Menu.CoolDown());
		Engine.Frames(0.6f);
		Assert.True(Menu.CoolDown());
		Engine.Frames(0.2f);
		Assert.False(Menu.CoolDown());
	}
}
