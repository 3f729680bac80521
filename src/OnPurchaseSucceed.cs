/*
 * Handles any successful purchase by turning ads off: hides them, sets the noads flag and saves
 * player data. It then reports the sale to GameAnalytics, AppsFlyer and Flurry, always in USD.
 */
using UnityEngine;

public class OnPurchaseSucceed : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener<ProductData>("OnPurchaseSucceed", new Callback<ProductData>(Execute));
    }

    private void Execute(ProductData productData)
    {   
        GameController.Instance.soundManager.PlaySound("Unlock", 1f, 1f, false);
        GameController.Instance.HideAds();
        // The noads flag also doubles coin pickups and skips the banner at launch.
        GameController.Instance.Data.noads = true;

        GameController.Instance.dataManager.SavePlayerData();

        Debug.Log("[OnPurchaseSucceed] Receipt Payload : " + productData.receiptPayload);
        Debug.Log("[OnPurchaseSucceed] signature : " + productData.signature);

        // GameAnalytics gets the price in hundredths via MathUtils.ToInt(price * 100), so a price
        // of 2.5 gives 250.
        GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay(
            "USD", MathUtils.ToInt(productData.price * 100), productData.name, productData.appstoreID, "Game", productData.receiptPayload, productData.signature);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:" + productData.name);

        System.Collections.Generic.Dictionary<string, string> eventValues = new System.Collections.Generic.Dictionary<string, string>();
        eventValues.Add("af_content_id", productData.ProductID);
        eventValues.Add("af_revenue", productData.price.ToString());
        eventValues.Add("af_quantity", "1");
        eventValues.Add("af_currency", "USD");
        AppsFlyer.trackRichEvent("af_purchase", eventValues);

        System.Random r = new System.Random();
        // The Flurry transaction id is the device identifier with a random integer appended.
        KHD.FlurryAnalyticsAndroid.LogPayment(productData.name, productData.ProductID, 1, productData.price, "USD", SystemInfo.deviceUniqueIdentifier + r.Next(), null);
    }
}
