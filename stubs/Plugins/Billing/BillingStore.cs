// Stand-in for the app store's in-app billing: there is no store here, so every purchase answers
// unpaid and no prices are known. Only a test's own call (ApproveNextPurchase) makes one purchase pay.
using System;
using System.Collections.Generic;

namespace Billing
{
    public class PurchaseResult
    {
        public string productId;
        public bool paid;
        public string receipt;
        public string signature;
    }

    public static class BillingStore
    {
        static bool nextPurchaseApproved;

        // for tests only: the next purchase is paid
        public static void ApproveNextPurchase() { nextPurchaseApproved = true; }

        // localized prices of the products the store knows: none without a store
        public static Dictionary<string, string> QueryPrices(IEnumerable<string> productIds) { return new Dictionary<string, string>(); }

        public static void Purchase(string productId, Action<PurchaseResult> onResult)
        {
            bool paid = nextPurchaseApproved;
            nextPurchaseApproved = false;
            onResult(new PurchaseResult
            {
                productId = productId,
                paid = paid,
                receipt = paid ? "{\"productId\":\"" + productId + "\",\"orderId\":\"" + Guid.NewGuid() + "\"}" : null,
                signature = paid ? "test" : null
            });
        }
    }
}
