/*
 * Connects the game to the Android in-app purchase plugin and turns owned products into saved
 * unlocks. init registers ten product IDs, subscribes to purchase, consume and setup events, and
 * starts loading the store; the static ListnersAdded flag makes later calls return at once. When
 * setup succeeds it requests product details, and when that succeeds it marks the manager inited
 * and replays every purchase in the inventory through SKUApplay, so earlier purchases are applied
 * again on each start. New successful purchases go through OnProcessingPurchasedProduct, which
 * uses the same mapping from SKU to unlock.
 */
using UnityEngine;


public class GoogleBillingManager : MonoBehaviour {
	
	/// <summary>
	/// Product IDs sent to the store; both SKU mappings below compare against these constants.
	/// </summary>
	public const string PURCHAS_REMOVE_ADS = "remove_ad";
	public const string PURCHAS_BUY_ALL_THEMES = "buy_all_themes";
	public const string PURCHAS_BUY_CYBER_CIRCLE_THEME = "cyber_circle_theme";
	public const string PURCHAS_BUY_HEXAGON_THEME = "hexagon_theme";
	public const string PURCHAS_BUY_GLAMOUR_THEME = "glamour_theme";
	public const string PURCHAS_BUY_VINTAGE_THEME = "vintage_theme";
	public const string PURCHAS_BUY_ALL_PACKS = "buy_all_packs";
	public const string PURCHAS_BUY_BONUS_PACK_1 = "bonus_pack_1";
	public const string PURCHAS_BUY_BONUS_PACK_2 = "bonus_pack_2";
	public const string PURCHAS_BUY_BONUS_PACK_3 = "bonus_pack_3";
	
	/// <summary>
	/// Set at the end of init so that repeated calls neither add products again nor subscribe the
	/// handlers twice.
	/// </summary>
	static private bool ListnersAdded = false;
	
	public GoogleBillingManager() {

	}
	
	/// <summary>
	/// Becomes true only after billing setup and product retrieval both succeed; read through
	/// isInited.
	/// </summary>
	private static bool _isInited = false;

	public static void init() {
	
        if (ListnersAdded) {
			//billing cntoroller already inited before
			return;
		}

        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_REMOVE_ADS);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_BUY_ALL_THEMES);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_BUY_CYBER_CIRCLE_THEME);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_BUY_HEXAGON_THEME);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_BUY_GLAMOUR_THEME);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_BUY_VINTAGE_THEME);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_BUY_ALL_PACKS);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_BUY_BONUS_PACK_1);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_BUY_BONUS_PACK_2);
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(PURCHAS_BUY_BONUS_PACK_3);
		
		
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		// LoadStore is called after the products and handlers are registered, so
		// OnBillingConnected is already subscribed when setup finishes.
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore();
			
		ListnersAdded = true;
	}
	
	/// <summary>
	/// Applies a new purchase: remove_ad stores Ads = 1, the all-themes and all-packs products
	/// write every flag as 1 in comma lists of five and three entries, and single themes or packs
	/// unlock through MenuCore by index (themes 1 to 4, packs 0 to 2).
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        if (purchase.SKU == PURCHAS_REMOVE_ADS) {
            PlayerPrefs.SetInt("Ads", 1);
        }
        else if (purchase.SKU == PURCHAS_BUY_ALL_THEMES) {
            PlayerPrefs.SetString("LockedThems", "1,1,1,1,1");
        }
        else if (purchase.SKU == PURCHAS_BUY_CYBER_CIRCLE_THEME) {
            MenuCore._Menu_core.SetThems(1);
        }
        else if(purchase.SKU == PURCHAS_BUY_HEXAGON_THEME) {
            MenuCore._Menu_core.SetThems(2);
        }
        else if(purchase.SKU == PURCHAS_BUY_GLAMOUR_THEME) {
            MenuCore._Menu_core.SetThems(3);
        }
        else if(purchase.SKU == PURCHAS_BUY_VINTAGE_THEME) {
            MenuCore._Menu_core.SetThems(4);
        }
        else if (purchase.SKU == PURCHAS_BUY_ALL_PACKS) {
            PlayerPrefs.SetString("LockedPacks", "1,1,1");
        }
        else if (purchase.SKU == PURCHAS_BUY_BONUS_PACK_1) {
            MenuCore._Menu_core.SetPacks(0);
        }
        else if (purchase.SKU == PURCHAS_BUY_BONUS_PACK_2) {
            MenuCore._Menu_core.SetPacks(1);
        }
        else if (purchase.SKU == PURCHAS_BUY_BONUS_PACK_3) {
            MenuCore._Menu_core.SetPacks(2);
        }
	}
	
	/// <summary>
	/// Consuming a product changes no saved unlock.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {

	}
	
	
	/// <summary>
	/// Starts a store purchase; the result arrives later through OnProductPurchased rather than as
	/// a return value.
	/// </summary>
	public static void purchase(string SKU) {  
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(SKU);
	}
	
	public static void consume(string SKU) {  
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU);
	}
	
	public static bool isInited {
		get {
			return _isInited;
		}
	}
	

	
	
	//--------------------------------------
	//  EVENTS
	//--------------------------------------
	

	private static void OnProductPurchased(BillingResult  result) {
		// Failed purchases are ignored, so nothing is saved or unlocked for them.
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else {

		}

	}
	

	private static void OnProductConsumed(BillingResult  result) {
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} else {

		}
	}

	
	private static void OnBillingConnected(BillingResult  result) {
		// The handler removes itself first, so a later setup event does not request product
		// details again.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;			
		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
			// The retrieval handler is subscribed after the request and removes itself once it
			// runs.
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		} 
	}
	
	
	private static void OnRetrieveProductsFinised(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		if(result.isSuccess) {
			
			_isInited = true;
			
			// Replays every owned purchase, so the preference values are written again each time
			// billing starts.
			foreach(var tpl in SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.Purchases) {
                SKUApplay(tpl.SKU);
			}
			
		} else {
		}
	}

    /// <summary>
    /// Same mapping as OnProcessingPurchasedProduct, but it takes only the SKU string, for
    /// purchases already in the inventory.
    /// </summary>
    private static void SKUApplay(string _SKU) {
        if (_SKU == PURCHAS_REMOVE_ADS) {
            PlayerPrefs.SetInt("Ads", 1);
        }
        else if (_SKU == PURCHAS_BUY_ALL_THEMES) {
            PlayerPrefs.SetString("LockedThems", "1,1,1,1,1");
        }
        else if (_SKU == PURCHAS_BUY_CYBER_CIRCLE_THEME) {
            MenuCore._Menu_core.SetThems(1);
        }
        else if (_SKU == PURCHAS_BUY_HEXAGON_THEME) {
            MenuCore._Menu_core.SetThems(2);
        }
        else if (_SKU == PURCHAS_BUY_GLAMOUR_THEME) {
            MenuCore._Menu_core.SetThems(3);
        }
        else if (_SKU == PURCHAS_BUY_VINTAGE_THEME) {
            MenuCore._Menu_core.SetThems(4);
        }
        else if (_SKU == PURCHAS_BUY_ALL_PACKS) {
            PlayerPrefs.SetString("LockedPacks", "1,1,1");
        }
        else if (_SKU == PURCHAS_BUY_BONUS_PACK_1) {
            MenuCore._Menu_core.SetPacks(0);
        }
        else if (_SKU == PURCHAS_BUY_BONUS_PACK_2) {
            MenuCore._Menu_core.SetPacks(1);
        }
        else if (_SKU == PURCHAS_BUY_BONUS_PACK_3) {
            MenuCore._Menu_core.SetPacks(2);
        }
    }
}
