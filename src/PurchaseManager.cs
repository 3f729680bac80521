using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using UnityEngine.Purchasing.Extension;
using System;

/// <summary>
/// Field names must stay exactly as they are, because JsonUtility maps the Unity IAP receipt keys
/// Store, TransactionID and Payload onto them.
/// </summary>
[System.Serializable]
public class ReceiptInformation
{
    public string Store = string.Empty;
    public string TransactionID = string.Empty;
    public string Payload = string.Empty;

}
/// <summary>
/// Parsed from the receipt's Payload string; only its json and signature keys are read.
/// </summary>
[System.Serializable]
public class ReceiptPayLoad
{
    public string json = string.Empty;
    public string signature = string.Empty;
}
/// <summary>
/// Owns the Unity IAP connection and turns purchase, restore and validation results into callbacks,
/// Messenger broadcasts and game pause/resume.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    public const string ON_PURCHASE_SUCCEED = "OnPurchaseSucceed";
    public const string ON_PURCHASE_FAILED = "OnPurchaseFaield";
    public ProductData[] productDatas;
    public ValidationManager validationManager;
    public bool remoteValidationIOS;
    public string verifyUrliOS;
    public bool remoteValidationAndroid;
    public string verifyUrlAndroid;

    /// <summary>
    /// Static, so a second PurchaseManager sees an existing connection and its Initialize returns
    /// early.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    private ITransactionHistoryExtensions m_TransactionHistoryExtensions;

    public Action OnPurchaseSucceed;
    public Action OnPurchaseFail;
    public Action OnRestoreSucceed;
    public Action OnRestoreFailed;

    /// <summary>
    /// Product of the current or last purchase; it is sent with the success broadcast.
    /// </summary>
    private ProductData productData = null;
    // Start is called before the first frame update
    void Start()
    {
        Initialize();
    }

    ///
    /// PurchaseManager Interface
    /// - Initialize
    /// - PurchaseProduct
    /// - RestorePurchase
    ///
    public void Initialize()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        Debug.Log("[PurchaseManager] App Receipt : " + builder.Configure<IAppleConfiguration>().appReceipt);
        Debug.Log("[PurchaseManager] Can Make Payments : " + builder.Configure<IAppleConfiguration>().canMakePayments);
        // An empty IDs set means each product is registered under its playstoreID for every store.
        var ids = new IDs();
        foreach (ProductData productData in productDatas)
        {
            builder.AddProduct(productData.playstoreID, productData.productType, ids);
        }


        // Asynchronous; the result arrives in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
        validationManager.verifyUrlIos = verifyUrliOS;
        validationManager.verifyUrlAndroid = verifyUrlAndroid;

        // These are static events, so the handlers outlive any one ValidationManager; nothing here
        // unsubscribes them.
        ValidationManager.OnVerifyStart += OnVerifyStart;
        ValidationManager.OnVerifyComplete += OnVerifyComplete;
        ValidationManager.OnVerifyError += OnVerifyError;
    }

    /// <summary>
    /// Both references are set together in OnInitialized, so either one being null means not
    /// initialised.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    //
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("[PurchaseManager] : Initialization Succeed.");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // OnPurchaseFailed reads store error details from this; it stays null until initialisation
        // succeeds.
        m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();

        foreach (Product product in controller.products.all)
        {
            if (product.availableToPurchase)
            {
                Debug.Log(string.Join(" - ",
                      new[]
                      {
                       product.metadata.localizedTitle,
                       product.metadata.localizedDescription,
                       product.metadata.isoCurrencyCode,
                       product.metadata.localizedPrice.ToString(),
                       product.metadata.localizedPriceString,
                       product.transactionID,
                       product.receipt
                      }));
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.LogError("[PurchaseManager] : Initialization Failed : " + error);
    }

    public void PurchaseProduct(string id)
    {
        PurchaseProduct(GetProductDataById(id));
    }

    /// <summary>
    /// On iPhone the game pauses and a loading indicator shows first; every path must end in a
    /// success or failed trigger, which resumes it.
    /// </summary>
    public void PurchaseProduct(ProductData productData)
    {
        // Kept so the success broadcast can carry it; ProcessPurchase replaces it with the product
        // actually bought.
        this.productData = productData;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            PauseGame();
        }

        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productData.ProductID);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {               
                Debug.Log(string.Format("[PurchaseManager] : Start Purchasing Product '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.LogError("[PurchaseManager] : Purchase Product Failed, either is not found or is not available for purchase.");
                MobileNative.Alert("Purchase Failed", "Product is unavailable.", "OK");
                TriggerPurchaseFailedEvent();
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.LogError("[PurchaseManager] : Purchase Failed. IAP Manager Not initialized.");
            MobileNative.Alert("Purchase Failed", "IAP is not initialized.", "OK");
            TriggerPurchaseFailedEvent();
        }
    }

    /// <summary>
    /// Unity IAP calls this for new and restored purchases, so it can run without a preceding
    /// PurchaseProduct and without a pause.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("[PurchaseManager] : '{0}' Product Purchase Succeed.", args.purchasedProduct.definition.id));
        Debug.Log("[PurchaseManager] Receipt : " + args.purchasedProduct.receipt);

        // Looked up again from the store's product ID because the purchase may not come from the
        // last PurchaseProduct call.
        productData = GetProductDataById(args.purchasedProduct.definition.id);
        productData.receipt = args.purchasedProduct.receipt;
        // The receipt is Unity IAP's JSON wrapper, and its Payload is itself a JSON string that is
        // parsed next.
        ReceiptInformation recipe_info = JsonUtility.FromJson<ReceiptInformation>(args.purchasedProduct.receipt);
        Debug.Log("[PurchaseManager] Receipt Information Store : " + recipe_info.Store);
        Debug.Log("[PurchaseManager] Receipt Information TransactionID : " + recipe_info.TransactionID);
        Debug.Log("[PurchaseManager] Receipt Information Payload : " + recipe_info.Payload);

        ReceiptPayLoad payload = JsonUtility.FromJson<ReceiptPayLoad>(recipe_info.Payload);
        Debug.Log("[PurchaseManager] Receipt Information JSon : " + payload.json);
        Debug.Log("[PurchaseManager] Receipt Information Signature : " + payload.signature);
        productData.receiptPayload = payload.json;
        productData.signature = payload.signature;
        // Only the Android flag and URL choose remote validation. With it, success or failure
        // arrives later through the ValidationManager events. Without it, success fires at once.
        if (remoteValidationAndroid && verifyUrlAndroid != String.Empty)
        {
            ValidationManager.GetInstance().Verify(payload.json, payload.signature, args.purchasedProduct.definition.id);
        }
        else
        {
            TriggerPurchaseSuccessEvent();
        }

        // Complete is returned even while validation is pending, so the transaction is finished
        // with the store before validation answers.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
  
        if(failureReason.ToString() == "DuplicateTransaction")
        {
            Debug.Log("[PurchaseManager] Duplicate transaction. trigger ourchase success event.");
            TriggerPurchaseSuccessEvent();
            return;
        }
        Debug.LogError(string.Format("[PurchaseManager] : '{0}' Product Purhcase Failed., Reason of '{1}'", product.definition.id, failureReason));

        // Detailed debugging information
        Debug.Log("[PurchaseManager] Store specific error code: " + m_TransactionHistoryExtensions.GetLastStoreSpecificPurchaseErrorCode());
        // The description can be null when the store gives none.
        if (m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription() != null)
        {
            Debug.Log("[PurchaseManager] Purchase failure description message: " +
                m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription().message);
        }
        TriggerPurchaseFailedEvent();
    }

    //
    // - Triggers 
    //
    private void TriggerPurchaseSuccessEvent()
    {
        // The local callback runs first, then the game resumes on iPhone, then the broadcast goes
        // out.
        if (OnPurchaseSucceed != null)
        {
            OnPurchaseSucceed();
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ResumeGame();
        }
        Messenger.Broadcast(ON_PURCHASE_SUCCEED, productData);
    }

    private void TriggerPurchaseFailedEvent()
    {
        if (OnPurchaseFail != null)
        {
            OnPurchaseFail();
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ResumeGame();
        }
        Messenger.Broadcast(ON_PURCHASE_FAILED);
    }

    //
    // --- Restore Interface
    //
    public void RestorePurchases()
    {
        // Restore works only on Apple platforms; elsewhere, or before initialisation, it fails at
        // once and resumes the game.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            PauseGame();
        }

        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("[PurchaseManager] : RestorePurchases FAIL. Not initialized.");
            TriggerRestoreFailedEvent();
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("[PurchaseManager] : RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("[PurchaseManager] : RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
                // This fires whatever result holds, so success only means the request finished;
                // restored items arrive through ProcessPurchase.
                TriggerRestoreSucceedEvent();
            });
            
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.LogError("[PurchaseManager] : RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            TriggerRestoreFailedEvent();
        }
    }

    /// <summary>
    /// Unlike the purchase triggers, the restore triggers send no Messenger broadcast.
    /// </summary>
    public void TriggerRestoreSucceedEvent()
    {
        if (OnRestoreSucceed != null)
        {
            OnRestoreSucceed();
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ResumeGame();
        }
    }

    public void TriggerRestoreFailedEvent()
    {
        if (OnRestoreFailed != null)
        {
            OnRestoreFailed();
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ResumeGame();
        }
    }
    /// <summary>
    /// Linear search on ProductID; returns null when nothing matches.
    /// </summary>
    public ProductData GetProductDataById(string id)
    {
        foreach (ProductData productData in productDatas)
        {
            if (productData.ProductID == id)
            {
                return productData;
            }
        }
        return null;
    }


    //////// validation ///////

    public void PauseGame()
    {
        // AutoPause stays off from here until ResumeGame, so each call must be paired with one
        // ResumeGame.
        MobileNative.ShowLoading();
        GameControllerBase.Instance.AutoPause = false;
        GameControllerBase.Instance.Pause();
    }

    public void ResumeGame()
    {
        MobileNative.HideLoading();
        GameControllerBase.Instance.AutoPause = true;
        GameControllerBase.Instance.Resume();
    }

    private void OnVerifyStart()
    {
        Debug.Log("[PurchaseManager] : OnVerifyStart : " + validationManager.verifyUrlIos);
    }

    /// <summary>
    /// Reached only when ProcessPurchase chose remote validation.
    /// </summary>
    private void OnVerifyComplete(JSONValidationResultData result)
    {
        Debug.Log("[PurchaseManager] : OnVerifyComplete : " + result.status);
        TriggerPurchaseSuccessEvent();
    }

    private void OnVerifyError(JSONValidationResultData result)
    {
        Debug.LogError("[PurchaseManager] : OnVerifyError : " + result.status + " >> " + result.message);
        MobileNative.Alert("Purchase Failed", "Validation failed.", "OK");
        TriggerPurchaseFailedEvent();
    }
}
