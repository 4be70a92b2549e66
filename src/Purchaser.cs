/*
 * Buys store products through the billing store. A bought "remove_ad" turns ads off the way
 * GoogleAdMobManager reads it (PlayerPrefs "Ads" = 1) and hides the banner; any other product goes
 * to Core.ShopBuySuccess. A refused purchase is logged and changes nothing.
 */
using Billing;
using UnityEngine;

namespace CompleteProject
{
    public class Purchaser
    {
        public static void BuyProductID(string _productId)
        {
            BillingStore.Purchase(_productId, OnPurchased, OnPurchaseFailed);
        }

        private static void OnPurchased(string _productId)
        {
            if (_productId == "remove_ad")
            {
                PlayerPrefs.SetInt("Ads", 1);
                GoogleAdMobManager.GetInstance().BannerHide();
            }
            else
            {
                Core.GetInstance().ShopBuySuccess(_productId);
            }
        }

        private static void OnPurchaseFailed(string _productId, string _reason)
        {
            Debug.Log("Purchase failed: " + _productId + " " + _reason);
        }
    }
}
