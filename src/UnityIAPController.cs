using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Wraps Unity IAP. The required call order is Init, then AddProduct for each product, then
/// InitializeProductPurchasing. The store references stay null until OnInitialized runs.
/// </summary>
public class UnityIAPController : MonoBehaviour, IStoreListener
{
    public static UnityIAPController Instance;

    /// <summary>
    /// Static so the initialised store survives this component being replaced; Awake only repoints
    /// Instance.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private ConfigurationBuilder builder;
    private bool isInit;
    private bool isInitialize;

    // Static like the store controller: the store keeps calling the listener that initialised it.
    private static Action<string> delegateSuccess;
    private static Action<string, string> delegateFail;

    private void Awake()
    {
        isInit           = false;
        Instance         = this;
    }

    /// <summary>
    /// Creates a fresh builder, which discards products added before, and allows one more
    /// initialisation attempt.
    /// </summary>
    public void Init()
    {
        builder  = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        isInit   = true;
        isInitialize = false;
    }

    public void AddProduct(string productId, ProductType productType, IDs storeID)
    {
        // Products added after initialisation starts are ignored. builder is null if Init has not
        // run.
        if (!isInitialize)
        {
            builder.AddProduct(productId, productType, storeID);
        }
    }

    public void InitializeProductPurchasing()
    {
        if (!isInit || isInitialize) return;
        if (IsInitialized()) return;

        // Initialize Unity IAP with our generated configuration 
        UnityPurchasing.Initialize(this, builder);
        // Set before the result is known, so after OnInitializeFailed nothing retries until Init
        // is called again.
        isInitialize = true;
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public Product GetProduct(string productId)
    {
        if (!IsInitialized())
        {
            return null;
        }

        return m_StoreController.products.WithID(productId);
    }

    private ProductMetadata GetProductMetaData(string productId)
    {
        if (!IsInitialized())
        {
            return null;
        }

        // Null when the store is not initialised or the id is unknown.
        return  m_StoreController.products.WithID(productId)?.metadata;
    }

    public string GetLocalizedPrice(string storeID)
    {
        ProductMetadata prodMeta = GetProductMetaData(storeID);
        if (prodMeta != null)
        {
            Debug.Log(string.Format("<^_^> GetLocalizedPrice product : {0}, {1}", prodMeta.localizedPrice,prodMeta.localizedDescription));
        }

        // Null under the same conditions, so callers must handle a missing price string.
        return prodMeta?.localizedPriceString;
    }

    public void BuyProductID(string productId, Action<string> onSuccess, Action<string, string> onFail)
    {
        // Stored before any check. Each call replaces the handlers of the previous BuyProductID or
        // RestorePurchases call, which matters because success arrives later through
        // ProcessPurchase.
        delegateSuccess = onSuccess;
        delegateFail = onFail;

        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and it is available to purchase ...
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("<>==## Purchasing product asychronously: '{0}'", product.definition.id));
                // ... purchase the product.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log(
                    "<>==## BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                // A synchronous failure goes straight to onFail with the product id that was
                // passed in.
                onFail.Invoke(productId,
                    "<>==## BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
            
        }
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("<>==## BuyProductID FAIL. Not initialized.");
            onFail.Invoke(productId, "<>==## BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases(Action<string>  onBuySuccess, Action<string,string> onBuyFail, Action<bool> onComplete, Action<string> OnRestoreFail)
    {
        // Restored products arrive one by one through ProcessPurchase, so onBuySuccess also serves
        // as the restore handler.
        delegateSuccess = onBuySuccess;
        delegateFail    = onBuyFail;

        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer or retrying initialization.
            Debug.Log("<>==## RestorePurchases FAIL. Not initialized.");
            OnRestoreFail.Invoke("<>==## RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("<>==## RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("<>==## RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                // onComplete gets only the store's true or false; it does not list the restored
                // products.
                onComplete.Invoke(result);
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("<>==## RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            // On other platforms restoring is reported as a failure, not as an empty success.
            OnRestoreFail.Invoke("<>==## RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //
    // --- IStoreListener
    // 

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("<>==## OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("<>==## OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Returning Complete tells Unity IAP the purchase is finished, so it is not delivered again.
    /// With no delegateSuccess set, the id is only logged.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A product has been purchased by this user.
        Debug.Log("<>==## ProcessPurchase: PASS");
        if (delegateSuccess != null)
        {
            delegateSuccess.Invoke(args.purchasedProduct.definition.id);
        }
        Debug.Log(string.Format("<>==## ProcessPurchase Product: '{0}'", args.purchasedProduct.definition.id));
        
        // Report that the purchase has been completely received.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("<>==## OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));

        if (delegateFail != null)
        {
            // Passes storeSpecificId, which may differ from the product id that BuyProductID
            // received.
            delegateFail.Invoke(product.definition.storeSpecificId, failureReason.ToString());
        }
    }
}
