/*
 * Sells consumable products through Unity IAP and sends each Google Play purchase to GameSparks
 * for checking. InitializePurchasing registers every id in Products and hands this listener to
 * UnityPurchasing. OnInitialized then stores the controller and extensions, which IsInitialized
 * and BuyProductID depend on. The store next calls ProcessPurchase, which unpacks the receipt and
 * sends its signed data to the backend. Only a response without errors raises itemBough and
 * refreshes the player data.
 */
using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the shop's products through the store. A paid purchase's receipt goes to the backend,
/// and once it accepts, itemBough names the product and the player's data is refreshed.
/// </summary>
public class ShopManager : MonoBehaviour, IStoreListener
{
    public static event Action<string> itemBough;

    public string[] Products;

    private IStoreController StoreController;
    private IExtensionProvider StoreExtensions;

    public bool IsInitialized()
    {
        return StoreController != null && StoreExtensions != null;
    }

    public void InitializePurchasing()
    {
        // IsInitialized turns true only once OnInitialized has stored both objects, so a call made
        // before that callback starts initialization again.
        if (IsInitialized()) return;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in Products)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        // Call this only after OnInitialized has set StoreController.
        StoreController.InitiatePurchase(StoreController.products.WithID(productId));
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        StoreController = controller;
        StoreExtensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        print("OnInitializeFailed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;
        // A Google Play receipt carries the purchase's JSON and its signature in its Payload.
        GSData receipt = new GSData((IDictionary<string, object>)GSJson.From(args.purchasedProduct.receipt));
        // The Payload is itself JSON text, so it is parsed a second time to reach its json and
        // signature fields.
        GSData payload = new GSData((IDictionary<string, object>)GSJson.From(receipt.GetString("Payload")));
        new GooglePlayBuyGoodsRequest().SetSignedData(payload.GetString("json")).SetSignature(payload.GetString("signature")).Send((response) =>
        {
            if (response.HasErrors) return;
            if (itemBough != null) itemBough(productId);
            GameSparksLogic.Instance.RefreshPlayerData();
        });
        // Complete is returned before the backend's answer arrives, so the store treats the
        // consumable as delivered even when that answer has errors.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        print("OnPurchaseFailed: " + product.definition.id + ", " + reason);
    }
}
