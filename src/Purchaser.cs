using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// VSS, LSS and purchaseDone must all be assigned, because a no-ads purchase writes to all
	/// three.
	/// </summary>
	public VehicleSelectionScript VSS;
	public LevelSelectionScript LSS;
	public UiFunctions ui;
	public Text purchaseDone;
	
	/// <summary>
	/// Static, so the store connection is shared across instances and initialization runs once per
	/// app session.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	private int Coins;

	/// <summary>
	/// Set in Awake with no check, so the most recently awakened Purchaser wins.
	/// </summary>
	public static Purchaser Instance{ get; set;}

	private void Awake()
	{
		Instance = this;
	}

	// Product identifiers for all products capable of being purchased.
	// Use these handles in the code to reference which product to purchase. Also use these values 
	// when defining the Product Identifiers on the store.

	
	public static string Product_No_Ads ="noads";
	/// <summary>
	/// Coin packs. Ids are compared ordinally in ProcessPurchase. They grant 50000, 100000, 200000
	/// and 500000 coins.
	/// </summary>
	public static string Product_One_Dollor="one";
	public static string Product_Two_Dollor="two";
	public static string Product_Three_Dollor="three";
	public static string Product_Four_Dollor="four";

	void Start()
	{
		// ProcessPurchase reads this again before adding, so a total changed elsewhere after Start
		// is not overwritten.
		Coins=PlayerPrefs.GetInt("CoinsEarned",0);
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
		
	}

	public void InitializePurchasing()
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		
		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		
		// Only noads is non-consumable, so the store can restore it. The coin packs are consumed
		// once marked Complete.
		builder.AddProduct(Product_No_Ads, ProductType.NonConsumable);
		builder.AddProduct(Product_One_Dollor, ProductType.Consumable);
		builder.AddProduct(Product_Two_Dollor, ProductType.Consumable);
		builder.AddProduct(Product_Three_Dollor, ProductType.Consumable);
		builder.AddProduct(Product_Four_Dollor, ProductType.Consumable);

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed
		// depending on success.
		UnityPurchasing.Initialize(this, builder);
	}


	bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return (m_StoreController != null && m_StoreExtensionProvider != null);
	}

	public void BuyNoAds()
	{
		BuyProductID(Product_No_Ads);
	}

	public void BuyOneDollor()
	{
		BuyProductID(Product_One_Dollor);
	}

	public void BuyTwoDollor()
	{
		BuyProductID(Product_Two_Dollor);
	}

	public void BuyThreeDollor()
	{
		BuyProductID(Product_Three_Dollor);
	}

	public void BuyFourDollor()
	{
		BuyProductID(Product_Four_Dollor);
	}

	void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
				// ... report the product look-up failure situation  
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else
		{
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initiailization.
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	/// <summary>
	/// Every branch returns Complete, including unrecognized ids, so the store never redelivers a
	/// purchase. Coins are re-read first so that coins spent elsewhere since Start are not lost.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		Coins=PlayerPrefs.GetInt("CoinsEarned",0);

		if (String.Equals(args.purchasedProduct.definition.id, Product_No_Ads, StringComparison.Ordinal))
		{
			Debug.Log("Ads removed from your game.");
			PlayerPrefs.SetInt("AdsRemovel",1);
			// Both panels are hidden right away, while Awake handles later loads through the saved
			// key.
			VSS.Noads.SetActive(false);
			LSS.Noads.SetActive(false);
			purchaseDone.text="Purchase completed :-)";
		}
		else if (String.Equals(args.purchasedProduct.definition.id, Product_One_Dollor, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// Example: 30000 saved plus the "one" pack gives 80000.
			Coins=Coins+50000;
			PlayerPrefs.SetInt("CoinsEarned",Coins);
			Debug.Log(Coins+ "added");
			purchaseDone.text="Purchase completed :-)";
		}
		else if (String.Equals(args.purchasedProduct.definition.id, Product_Two_Dollor, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Coins=Coins+100000;
			PlayerPrefs.SetInt("CoinsEarned",Coins);
			Debug.Log(Coins+ "added");
			purchaseDone.text="Purchase completed :-)";
		}
		else if (String.Equals(args.purchasedProduct.definition.id, Product_Three_Dollor, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Coins=Coins+200000;
			PlayerPrefs.SetInt("CoinsEarned",Coins);
			Debug.Log(Coins+ "added");
			purchaseDone.text="Purchase completed :-)";
		}
		else if (String.Equals(args.purchasedProduct.definition.id, Product_Four_Dollor, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Coins=Coins+500000;
			PlayerPrefs.SetInt("CoinsEarned",Coins);
			Debug.Log(Coins+ "added");
			purchaseDone.text="Purchase completed :-)";
		}
		


		else
		{
			// The product was purchased, but we have no way to identify it.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
			// Return a flag indicating whether this product has completely been received, or if the application needs 
			// to be reminded of this purchase at next app launch.
			return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
