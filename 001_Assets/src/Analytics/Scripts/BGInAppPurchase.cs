using UnityEngine;
using System.Collections.Generic;
using Billing;

// In-app purchases of ruby and gold packs: the store takes the payment, the game server checks the
// receipt, and only then UIInAppPurchase adds the pack. An unpaid purchase changes nothing and says so.
public class BGInAppPurchase : MonoBehaviour
{
    public static BGInAppPurchase Instance { get; private set; }

    const string PRODUCT_PREFIX = "com.cyrevex.sf.";
    static readonly string[] PACKS = { "pile", "bag", "sack", "box", "chest", "trunk" };
    public const string PURCHASE_FAILED = "Purchase not completed";

    // product id -> price in the player's currency, as the store gives it
    public Dictionary<string, string> localizedPrizes;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }

        DontDestroyOnLoad(gameObject);

        List<string> productIds = new List<string>();
        foreach (string pack in PACKS)
        {
            productIds.Add(PRODUCT_PREFIX + "ruby." + pack);
            productIds.Add(PRODUCT_PREFIX + "coin." + pack);
        }
        localizedPrizes = BillingStore.QueryPrices(productIds);
    }

    public void PurchaseProduct(string productId)
    {
        BillingStore.Purchase(productId, PurchaseAnswered);
    }

    void PurchaseAnswered(PurchaseResult result)
    {
        if (!result.paid)
        {
            UIPopupMessage.get.UI_DoVisible(PURCHASE_FAILED);
            return;
        }
        BGClientHandler.get.InAppPurchaseAndroid(result.receipt, result.signature, response => PurchaseVerified(result.productId, response));
    }

    void PurchaseVerified(string productId, object networkResponseData)
    {
        BGProtocol.BGResponse response = networkResponseData as BGProtocol.BGResponse;
        if (response != null && response.id == 1000000)
        {
            UIInAppPurchase.get.PurchaseCompleted(productId);
            BGUnityAnalytics.Instance.SubmitEvent(BGUnityAnalytics.CATEGORY_IAB, BGUnityAnalytics.EVENT_IAB_BUY, productId);
        }
        else
        {
            UIPopupMessage.get.UI_DoVisible(PURCHASE_FAILED);
        }
    }
}
