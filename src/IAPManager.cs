using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Deriving the IAPManager class from IStoreListener enables it to receive messages from Unity Purchasing.
public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// ProcessPurchase compares these ids ordinally, so case matters and they must equal the
    /// store's product ids.
    /// </summary>
    public static string iap_removeAds = "remove_ads";
    public static string iap_FullGame = "unlock_full_game";
    public static string iap_DoubleScore = "double_money";

    public static string iap_cashBundle01 = "points_bundle1";
    public static string iap_cashBundle02 = "points_bundle2";
    public static string iap_cashBundle03 = "points_bundle3";
    public static string iap_cashBundle04 = "points_bundle4";

    /// <summary>
    /// Static, so the references outlive this component. A later instance's Start then skips
    /// initializing again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.





    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Returns early when both references are already set, so products are registered only once per
    /// run.
    /// </summary>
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


        //Add products that will be purchasable and indicate its type.
        builder.AddProduct(iap_removeAds, ProductType.NonConsumable);
        // Non-consumables are owned once. The consumable bundles below can be bought repeatedly,
        // and each purchase reaches ProcessPurchase again.
        builder.AddProduct(iap_FullGame, ProductType.NonConsumable);
        builder.AddProduct(iap_DoubleScore, ProductType.NonConsumable);

        builder.AddProduct(iap_cashBundle01, ProductType.Consumable);
        builder.AddProduct(iap_cashBundle02, ProductType.Consumable);
        builder.AddProduct(iap_cashBundle03, ProductType.Consumable);
        builder.AddProduct(iap_cashBundle04, ProductType.Consumable);

        // Initialization is asynchronous, and the result arrives in OnInitialized or
        // OnInitializeFailed. BuyProductID only logs and buys nothing until then.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// Button handlers, each passing one product id to BuyProductID.
    /// </summary>
    public void PurchaseRemoveADS()
    {
        BuyProductID(iap_removeAds);
    }
    public void PurchaseFullGame()
    {
        BuyProductID(iap_FullGame);
    }
    public void PurchaseDoubleScore()
    {
        BuyProductID(iap_DoubleScore);
    }


    public void PurchaseCashBundle01()
    {
        BuyProductID(iap_cashBundle01);
    }

    public void PurchaseCashBundle02()
    {
        BuyProductID(iap_cashBundle02);
    }

    public void PurchaseCashBundle03()
    {
        BuyProductID(iap_cashBundle03);
    }

    public void PurchaseCashBundle04()
    {
        BuyProductID(iap_cashBundle04);
    }

    /// <summary>
    /// Starts a purchase only when initialized and the store knows the id and offers it. Otherwise
    /// it just logs.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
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
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
    }


    //
    // --- IStoreListener
    //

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
    /// Content is granted by writing PlayerPrefs. Returning Complete tells Unity Purchasing the
    /// purchase is done, so it is not delivered again at next launch.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, iap_removeAds, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, iap_FullGame, StringComparison.Ordinal))
        {
            // The full game also removes ads and unlocks CAR2 to CAR5.
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
            PlayerPrefs.SetInt("UNLOCKFULLGAME", 1);
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
            //UnlockFullGame
            PlayerPrefs.SetInt("CAR2", 1);
            PlayerPrefs.SetInt("CAR3", 1);
            PlayerPrefs.SetInt("CAR4", 1);
            PlayerPrefs.SetInt("CAR5", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_DoubleScore, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("DOUBLESCORE", 1);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, iap_cashBundle01, StringComparison.Ordinal))
        {
            // Adds to the stored balance, so bundles stack. With 500 stored, bundle 1 leaves
            // 10500. The bundles add 10000, 20000, 50000 and 100000.
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 10000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_cashBundle02, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 20000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_cashBundle03, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 50000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_cashBundle04, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 100000);
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // Unrecognized ids are logged but still returned as Complete, so they are not
            // delivered again.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, and when that save is delayed.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Logs the store-specific id rather than the general product id.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
