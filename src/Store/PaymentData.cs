using UnityEngine;

namespace Store
{
    /// <summary>
    /// The store payment in progress, kept in PlayerPrefs so that a purchase cut off by the app
    /// closing is found again by the retry (Purchase.Resume) on the next start.
    /// </summary>
    public static class PaymentData
    {
        const string ItemIdKey = "PaymentData.DPointItemId";
        const string TransactionIdKey = "PaymentData.DPointTransactionId";
        const string ProductIdKey = "PaymentData.StoreProductId";
        const string SkuKey = "PaymentData.Sku";
        const string PurchaseKey = "PaymentData.Purchase";

        /// <summary> 支払い中か。A product id is recorded from the start of a purchase until Clear. </summary>
        public static bool IsPayment
        {
            get { return !string.IsNullOrEmpty(StoreProductId); }
        }

        /// <summary> ダイヤパックのID。 </summary>
        public static int DPointItemId
        {
            get { return PlayerPrefs.GetInt(ItemIdKey, 0); }
            set { PlayerPrefs.SetInt(ItemIdKey, value); PlayerPrefs.Save(); }
        }

        /// <summary> サーバのトランザクションID。-1 until the server has issued one. </summary>
        public static int DPointTransactionId
        {
            get { return PlayerPrefs.GetInt(TransactionIdKey, -1); }
            set { PlayerPrefs.SetInt(TransactionIdKey, value); PlayerPrefs.Save(); }
        }

        /// <summary> ストアの商品ID。 </summary>
        public static string StoreProductId
        {
            get { return PlayerPrefs.GetString(ProductIdKey, string.Empty); }
            set { PlayerPrefs.SetString(ProductIdKey, value); PlayerPrefs.Save(); }
        }

        /// <summary> 購入する商品のストア情報を保存。 </summary>
        public static void SaveSku(GoogleSkuInfo sku)
        {
            PlayerPrefs.SetString(SkuKey, Prime31.Json.encode(sku));
            PlayerPrefs.Save();
        }

        /// <summary> 保存した商品のストア情報。null when none is saved. </summary>
        public static GoogleSkuInfo GetSku()
        {
            return Prime31.Json.decode<GoogleSkuInfo>(PlayerPrefs.GetString(SkuKey, string.Empty));
        }

        /// <summary> 支払済みの購入データを保存。 </summary>
        public static void SavePurchase(GooglePurchase purchase)
        {
            PlayerPrefs.SetString(PurchaseKey, Prime31.Json.encode(purchase));
            PlayerPrefs.Save();
        }

        /// <summary> 保存した購入データ。null when none is saved. </summary>
        public static GooglePurchase GetPurchase()
        {
            return Prime31.Json.decode<GooglePurchase>(PlayerPrefs.GetString(PurchaseKey, string.Empty));
        }

        /// <summary> 支払い情報を消去。 </summary>
        public static void Clear()
        {
            PlayerPrefs.DeleteKey(ItemIdKey);
            PlayerPrefs.DeleteKey(TransactionIdKey);
            PlayerPrefs.DeleteKey(ProductIdKey);
            PlayerPrefs.DeleteKey(SkuKey);
            PlayerPrefs.DeleteKey(PurchaseKey);
            PlayerPrefs.Save();
        }
    }
}
