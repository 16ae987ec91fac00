/*
 * Stand-in for the Android plug-in that serves ads, billing and sharing on the phone. Billing
 * always answers unpaid; ads and shares are printed as one line each. Its Action... members are
 * public static delegates, so that a test alone can hand the game a successful purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	/// <summary>Makes one object with a T on first use.</summary>
	public static T Instance {
		get {
			if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}
}

public class GooglePurchaseTemplate {
	public string SKU;
}

public class AndroidInventory {
	public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
}

public class BillingResult {
	public bool isSuccess;
	public GooglePurchaseTemplate purchase;

	public BillingResult(bool isSuccess, string sku = null) {
		this.isSuccess = isSuccess;
		purchase = new GooglePurchaseTemplate { SKU = sku };
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {
	public static Action<BillingResult> ActionProductPurchased;
	public static Action<BillingResult> ActionProductConsumed;
	public static Action<BillingResult> ActionBillingSetupFinished;
	public static Action<BillingResult> ActionRetrieveProducsFinished;

	public AndroidInventory Inventory = new AndroidInventory();
	readonly List<string> products = new List<string>();

	public void AddProduct(string sku) { products.Add(sku); }

	/// <summary>The store is there at once.</summary>
	public void LoadStore() { ActionBillingSetupFinished?.Invoke(new BillingResult(true)); }

	/// <summary>Answers a frame later: the game subscribes after calling it.</summary>
	public void RetrieveProducDetails() { StartCoroutine("ProductsArrive"); }

	IEnumerator ProductsArrive() {
		yield return null;
		ActionRetrieveProducsFinished?.Invoke(new BillingResult(true));
	}

	/// <summary>
	/// Never reaches a store: the purchase is printed and then reported as failed, where the real
	/// plugin would open Google Play billing.
	/// </summary>
	public void Purchase(string sku) {
		Console.WriteLine("purchase: " + sku + " not paid");
		ActionProductPurchased?.Invoke(new BillingResult(false, sku));
	}

	public void Consume(string sku) {
		Console.WriteLine("purchase: " + sku + " not paid");
		ActionProductConsumed?.Invoke(new BillingResult(false, sku));
	}
}

public enum GADBannerSize { MEDIUM_RECTANGLE }

public class GoogleMobileAdBanner {
	static int lastId;
	public int id { get; } = ++lastId;
	public bool IsOnScreen { get; private set; }
	int x, y;

	public GoogleMobileAdBanner(int x, int y) { SetBannerPosition(x, y); Show(); }

	public void Show() { IsOnScreen = true; Console.WriteLine($"ad: banner {id} shown at {x},{y}"); }
	public void Hide() { IsOnScreen = false; Console.WriteLine($"ad: banner {id} hidden"); }
	public void SetBannerPosition(int x, int y) { this.x = x; this.y = y; }
	public void Refresh() { Console.WriteLine($"ad: banner {id} refreshed"); }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {
	public event Action OnInterstitialLoaded = delegate { };
	public event Action OnInterstitialOpened = delegate { };
	public event Action OnInterstitialClosed = delegate { };
	bool loaded;
	readonly List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();

	/// <summary>
	/// Both unit ids are ignored in this stub; the real plugin uses them to request its ads.
	/// </summary>
	public void Init(string bannersUnitId) { }
	public void SetInterstisialsUnitID(string unitId) { }

	/// <summary>Reports loaded on the next frame.</summary>
	public void LoadInterstitialAd() { StartCoroutine("InterstitialArrives"); }

	IEnumerator InterstitialArrives() {
		yield return null;
		loaded = true;
		OnInterstitialLoaded();
	}

	/// <summary>
	/// The interstitial opens and closes within this one call, whereas a real ad stays open until
	/// the user closes it.
	/// </summary>
	public void ShowInterstitialAd() {
		if (!loaded) return;
		loaded = false;
		Console.WriteLine("ad: interstitial");
		OnInterstitialOpened();
		OnInterstitialClosed();
	}

	public GoogleMobileAdBanner CreateAdBanner(int x, int y, GADBannerSize size) {
		var banner = new GoogleMobileAdBanner(x, y);
		banners.Add(banner);
		return banner;
	}

	public void DestroyBanner(int id) {
		foreach (GoogleMobileAdBanner b in banners.FindAll(b => b.id == id)) {
			if (b.IsOnScreen) b.Hide();
			banners.Remove(b);
		}
	}
}

public static class AndroidSocialGate {
	public static void StartShareIntent(string caption, string message, string subject) {
		Console.WriteLine("share: " + caption + " " + message);
	}
}
