/*
 * Sells the diamond plans through Unity IAP. InitializePurchasing registers each plan's StoreKey,
 * and the store controller arrives later in OnInitialized; until then BuyProductID only logs.
 * BuyProductID remembers the plan id and starts the store purchase. ProcessPurchase packs the user
 * id, that plan id, the product id, the transaction id and the receipt, raises
 * InAppCompleteSuccessfullyEvent and returns Complete. Failures only log and show a toast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>Buys the diamond plans from the phone's app store and reports each paid purchase.</summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager Instance;
    /// <summary>
    /// Raised once per ProcessPurchase call. The purchase is completed even when no handler is
    /// attached.
    /// </summary>
    public static event Action<ModelPurchaseData> InAppCompleteSuccessfullyEvent;

    public List<ModelGeneric.PlanList> _PlanList = new List<ModelGeneric.PlanList>();
    public List<ModelGeneric.ShopItemList> _ShopItemList = new List<ModelGeneric.ShopItemList>();

    IStoreController storeController;
    /// <summary>
    /// Holds the plan id from the latest BuyProductID. It stays null for a purchase the store
    /// reports that was not started through BuyProductID in this run.
    /// </summary>
    string planIdInPurchase;

    /// <summary>A paid purchase, as the server checks and credits it.</summary>
    public class ModelPurchaseData
    {
        public string UserId;
        public string PlanId;
        public string StoreKey;
        public string TransactionId;
        public string Receipt;
    }

    void Awake()
    {
        Instance = this;
    }

    public void InitializePurchasing(List<ModelGeneric.PlanList> planList)
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ModelGeneric.PlanList plan in planList)
            builder.AddProduct(plan.StoreKey, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string storeKey, string planId)
    {
        if (storeController == null)
        {
            Debug.Log("BuyProductID FAIL. Not initialized.".Colored(Colors.red));
            return;
        }
        planIdInPurchase = planId;
        storeController.InitiatePurchase(storeKey);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log(("IAPManager OnInitializeFailed: " + error).Colored(Colors.red));
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        ModelPurchaseData data = new ModelPurchaseData
        {
            UserId = Preference.GetUserId().ToString(),
            PlanId = planIdInPurchase,
            StoreKey = args.purchasedProduct.definition.id,
            TransactionId = args.purchasedProduct.transactionID,
            Receipt = args.purchasedProduct.receipt
        };
        if (InAppCompleteSuccessfullyEvent != null)
            InAppCompleteSuccessfullyEvent(data);
        // Complete tells Unity IAP the purchase is finished, so the store does not deliver it
        // again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(("IAPManager OnPurchaseFailed: " + product.definition.id + " " + failureReason).Colored(Colors.red));
        MessageToast.instance.ShowMessage("Purchase failed: " + failureReason);
    }
}
