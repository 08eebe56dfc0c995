using System.Collections.Generic;
using UnityEngine;

namespace Store
{
    /// <summary>
    /// 退会防止の差分: every store purchase completed on this device, kept in PlayerPrefs as a
    /// JSON list.
    /// </summary>
    public static class PurchaseData
    {
        const string PurchasesKey = "PurchaseData.Purchases";

        /// <summary> 完了した購入を記録に追加。 </summary>
        public static void SavePurchase(PurchaseEngine.Purchase purchase)
        {
            var list = Prime31.Json.decode<List<PurchaseEngine.Purchase>>(PlayerPrefs.GetString(PurchasesKey, string.Empty));
            if (list == null)
            {
                list = new List<PurchaseEngine.Purchase>();
            }
            list.Add(purchase);
            PlayerPrefs.SetString(PurchasesKey, Prime31.Json.encode(list));
            PlayerPrefs.Save();
        }
    }
}
