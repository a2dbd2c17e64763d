using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public enum IAP_PRODUCT
{
	COINS_400,
	COINS_1500,
	COINS_5000,
}

public class IAPManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static, so a store connection survives this component being recreated; Start skips
	/// initializing once it is set.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
	
	private static string product400CoinsID = "com.garrarix.zombiegame.400coins";
	private static string product1500CoinsID = "com.garrarix.zombiegame.1500coins";
	private static string product5000CoinsID = "com.garrarix.zombiegame.5000coins";
	
	private static IAPManager instance_;
	
	public static IAPManager Instance
	{
		get { return instance_; }
	}
	
	void Awake()
	{
		// A second instance only logs; it stays alive and does not replace the first.
		if (Instance == null)
		{
			instance_ = this;
		}
		else
		{
			Debug.LogError("Only one instance allowed!");
		}
	}
	
	
	void Start()
	{
		// In the LeTang version this component disables itself and purchasing is never
		// initialized.
		if (AD.adVersion == Version.LeTang)
		{
			enabled = false;
			return;
		}
		
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}
	
	//Call this function to initialize 
	public void InitializePurchasing()
	{
		// Once OnInitialized has stored both references, further calls do nothing.
		if (IsInitialized())
			return;
		
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Consumable, so each pack can be bought repeatedly. The same ID is used for GooglePlay.
		builder.AddProduct(product400CoinsID, ProductType.Consumable, new IDs {
	        { product400CoinsID, "GooglePlay" },
		});

		builder.AddProduct(product1500CoinsID, ProductType.Consumable, new IDs {
	        { product1500CoinsID, "GooglePlay" },
		});

		builder.AddProduct(product5000CoinsID, ProductType.Consumable, new IDs {
	        { product5000CoinsID, "GooglePlay" },
		});

		UnityPurchasing.Initialize(this, builder);
	}
	
	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	public void DoBuy(IAP_PRODUCT productID)
	{
		// Any other enum value buys nothing.
		switch (productID)
		{
			case IAP_PRODUCT.COINS_400:

				BuyProductID(product400CoinsID);
				break;
			case IAP_PRODUCT.COINS_1500:
				BuyProductID(product1500CoinsID);
				break;
			case IAP_PRODUCT.COINS_5000:
				BuyProductID(product5000CoinsID);
				break;
										
		}



	}

	void BuyProductID(string productId)  
	{
		// Failures are only logged, never rethrown, so callers get no failure signal.
		try 
		{
			if (IsInitialized())  
			{
				// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
				Product product = m_StoreController.products.WithID(productId);
				
				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)  
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					m_StoreController.InitiatePurchase(product);
				}
				
				else  
				{
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else  
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		}
		catch (Exception e) 
		{
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}
	
	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");
			
			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}
	
	
	//  
	// --- IStoreListener
	//
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}
	
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
	
	
	/// <summary>
	/// Also called for purchases that were restored or redelivered, not just new ones.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// The cases switch on the store-specific ID, so the strings must match the product IDs
		// registered above.
		string productId = args.purchasedProduct.definition.storeSpecificId;
		int coinNum = 0;
		switch (productId)
		{
			case "com.garrarix.zombiegame.400coins":
			coinNum = 400;
			GA.API.Business.NewEvent ("Buy:400coins", "USD", 70);
			break;
			case "com.garrarix.zombiegame.1500coins":			
				GA.API.Business.NewEvent ("Buy:1500coins", "USD", 210);
				coinNum = 1500;
				// The two larger packs also set the RemoveAD preference to 1, which persists
				// across sessions.
				PlayerPrefs.SetInt("RemoveAD", 1);
				AD.removeAD = true;
				AD.HideADBanner();
			break;
			case "com.garrarix.zombiegame.5000coins":
				GA.API.Business.NewEvent ("Buy:5000coins", "USD", 700);
				coinNum = 5000;
				PlayerPrefs.SetInt("RemoveAD", 1);
				AD.removeAD = true;
				AD.HideADBanner();
			break;
				
			// An unknown ID leaves coinNum at 0: no alert and no sound, but the purchase is still
			// completed.
			default:
				
			break;				
		}
		
		DataManager.AddCoin(coinNum); 
		
		if(coinNum != 0)
		{
			Prime31.EtceteraAndroid.showAlert("Purchasing Successful!",
			                                  "You got $" + coinNum+"!", "OK");
			AudioController.Play("Buy_Coins");
		}
		
		// Complete tells Unity Purchasing the consumable is delivered, so it is not sent to
		// ProcessPurchase again.
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", 
		                        product.definition.storeSpecificId, failureReason));
	}
	

}
