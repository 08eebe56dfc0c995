/*
 * Runs in-app purchases as a chain of billing plugin and game server callbacks, driven by the
 * shared static state field. Manager is a persistent singleton that queues Pay and Resume
 * coroutines and advances only the head one, one step per frame; each coroutine waits until state
 * leaves Buy or Resume, then passes the final state to its callback. A purchase runs init,
 * inventory query, server transaction, store purchase with a payload holding both ids, server
 * completion, local save and consume. Resume repeats the completion and consume for each
 * unconsumed purchase found, one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;
using Nordatro;

namespace Store
{
    /// <summary>
    /// ストア連携の管理をします。（退会防止あり）
    /// </summary>
    public class Manager : MonoBehaviour
    {
        static Manager _instance;
        /// <summary>
        /// Finds the scene's Manager on first access and detaches it from its parent, since
        /// DontDestroyOnLoad keeps only root objects across scene loads.
        /// </summary>
        public static Manager Instance
        {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType<Manager>();
                    _instance.transform.SetParent(null);
                }
                return _instance;
            }
        }
        /// <summary>
        /// Pending Pay and Resume jobs. Only the head is advanced, so jobs never overlap and run in
        /// the order they were queued.
        /// </summary>
        Queue<IEnumerator> queue = new Queue<IEnumerator>();

        void Awake()
        {
            // A second Manager, loaded with a later scene, finds the first one as Instance and
            // destroys its own object.
            if (this == Instance)
            {
                DontDestroyOnLoad(this);
                // 初期化
                Purchase.Init();
                // A retry is queued at startup with a no-op callback. It cannot start until
                // billing setup leaves the Init state, as Update checks.
                ResumeEnqueue(_ => { });
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Update()
        {
            // No queued job runs until one of the billing support callbacks moves state out of
            // Init.
            if (Purchase.state == Purchase.State.Init) return;
            if (0 < queue.Count)
            {
                // One MoveNext per frame. A finished job is removed, and the next one starts on a
                // later frame.
                if (!queue.Peek().MoveNext()) queue.Dequeue();
            }
        }

        /// <summary> 課金のリトライ処理を開始します。 </summary>
        static public void ResumeEnqueue(Action<Purchase.State> action)
        {
            // 引数がなければ支払い中のproductIdで処理
            Instance.queue.Enqueue(Resume(new List<string>(), action));
        }
        
        /// <summary> 課金のリトライ処理を開始します。 </summary>
        static public void ResumeEnqueue(List<string> productIds, Action<Purchase.State> action)
        {
            Instance.queue.Enqueue(Resume(productIds, action));
        }

        /// <summary>
        /// 課金のリトライ処理を実行します。
        /// </summary>
        static IEnumerator Resume(List<string> productIds, Action<Purchase.State> action)
        {
            Debug.Log("Start Store Resume");
            Purchase.Resume(productIds);
            // Purchase.Resume sets state to Resume before this loop, so the loop waits for a
            // billing or server callback to change it.
            while(Purchase.state == Purchase.State.Resume) {
                yield return null;
            }
            // リトライに成功した場合は、マイデータを取得し直す
            if (Purchase.state == Purchase.State.Success)
            {
                ApiCall.GetMyData(
                    mydata => { Menu.UserManager.SetMyData(mydata); }
                );
            }
            action(Purchase.state);
        }
        
        /// <summary> 商品を購入します。 </summary>
        static public void PayEnqueue(int pointId, string productId, Action<Purchase.State> action)
        {
            Instance.queue.Enqueue(Pay(pointId, productId, action));
        }

        /// <summary>
        /// 商品を購入します。
        /// </summary>
        static IEnumerator Pay(int pointId, string productId, Action<Purchase.State> action)
        {
            Purchase.Pay(pointId, productId);
            // Waits only while state is Buy. If _Pay has already set Error, the callback runs on
            // the first step.
            while(Purchase.state == Purchase.State.Buy) {
                yield return null;
            }
            action(Purchase.state);
        }

        void OnApplicationQuit()
        {
            Purchase.Quit();
        }
    }

    /// <summary>
    /// DPointのペイロード
    /// </summary>
    public class DPointPayload
    {
        /// <summary>
        /// Encoded as the JSON developer payload of the store purchase and decoded again when the
        /// purchase comes back. This lets the server transaction be completed during a retry as
        /// well.
        /// </summary>
        public int pointId;
        public int transactionId;
    }

    /// <summary>
    /// ストア連携の商品購入を行います。（退会防止あり）
    /// </summary>
    public class Purchase
    {
        const string PlatformName = "android";

        /// <summary> ストア連携の状態 </summary>
        public enum State
        {
            None,
            Init,
            Buy,
            Success,
            Cancel,
            Error,
            Resume,
        }

        /// <summary>
        /// Polled by Manager's coroutines. Most callbacks below check it to tell a new purchase
        /// (Buy) from a retry (Resume).
        /// </summary>
        public static State state;
        public static string error;

        /// <summary> ダイヤ加算が未確定なリストア対象アイテム </summary>
        static Queue<GooglePurchase> resumes = new Queue<GooglePurchase>();

        /// <summary> プラグインを初期化します。 </summary>
        static void _Init()
        {
            // Init blocks Manager's queue until BillingSupportedEvent or BillingNotSupportedEvent
            // sets None.
            state = State.Init;
            // Handlers are added, not replaced, so Init must run only once; Manager calls it only
            // from the surviving instance.
            GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;

            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        }

        /// <summary> ストアの商品購入を行います。 </summary>
        static void _Pay(int pointId, string productId)
        {
            // Only one purchase may be in progress. This sets Error without touching the stored
            // payment, which Resume can still finish.
            if (PaymentData.IsPayment)
            {
                error = "前回の課金が終了していません";
                state = State.Error;
                return;
            }

            PaymentData.DPointItemId = pointId;
            PaymentData.StoreProductId = productId;

            // The purchase continues in BillingSupportedEvent, which starts the inventory query
            // while state is Buy, or fails in BillingNotSupportedEvent.
            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        }

        /// <summary> プラグインの初期化が完了した </summary>
        static void BillingSupportedEvent()
        {
            Debug.Log("アプリ内購入が可能");
            // During a purchase, confirmed support means the product is first checked against
            // owned items, before any server transaction is created.
            if (state == State.Buy)  {
                var productId = PaymentData.StoreProductId;
                GoogleIAB.queryInventory(new[] { productId });
            }
            if (state == State.Init) {
                // The first init result, supported or not, unblocks the Manager queue.
                state = State.None;
            }
        }

        /// <summary> プラグインの初期化に失敗した </summary>
        static void BillingNotSupportedEvent(string error)
        {
            Debug.LogFormat("アプリ内購入不可: {0}", error);
            // Without billing the purchase cannot go on, so the stored payment is cleared and
            // Pay's wait ends with Error.
            if (state == State.Buy)  {
                // 初期化失敗は課金できないので、エラーになる
                Purchase.error = error;
                state = State.Error;
                PaymentData.Clear();
            }
            if (state == State.Init) {
                state = State.None;
            }
        }

        /// <summary>
        /// 現在の購入済みアイテムの結果を受け取る。
        /// 新規購入の場合は、stateをBuyにしておく。
        /// リトライの場合は、stateをResumeにしておく。
        /// </summary>
        static void QueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            Debug.LogFormat("購入済みアイテム一覧. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count);
            if (state == State.Buy) {
                var pointId = PaymentData.DPointItemId;
                var productId = PaymentData.StoreProductId;
                // An owned, unconsumed copy of the product blocks a new purchase of it, so the
                // purchase fails instead of starting a second one.
                if(purchases.Exists(item => item.productId == productId)) {
                    // 異常事態　購入プロセスがおかしい
                    error = "アイテムが消費されていません";
                    state = State.Error;
                    PaymentData.Clear();
                    Debug.Log(error);
                } else {
                    var sku = skus.Find(item => item.productId == productId);
                    if(sku != null) { // 連携には必要ないが念のため
                        PaymentData.SaveSku(sku);
                    }
                    // 購入を実行し、実行結果を受け取る
                    ApiCall.CreatePurchaseTransaction(pointId, PlatformName, DPointTransactionEvent);
                }
            }
            if(state == State.Resume) {
                // Every owned purchase returned is queued, and only the head is completed now.
                // ConsumePurchaseSucceededEvent starts the next one after each consume.
                if (0 < purchases.Count) {
                    foreach(var purchase in purchases) {
                        resumes.Enqueue(purchase);
                    }
                    var result = resumes.Peek();
                    Debug.LogFormat("Resume Success {0}", result);
                    DPointPurchaseSuccess(resumes.Peek());
                }
                else if(PaymentData.IsPayment) {
                    // 未消費のアイテムがない場合は、キャンセルになった場合
                    var item = PaymentData.DPointItemId;
                    // Nothing is owned but a payment is still recorded, so the store purchase did
                    // not go through. The server transaction is closed as an error, and
                    // DPointFailedEvent then ends the retry as Success.
                    var transaction = PaymentData.DPointTransactionId;
                    ApiCall.UpdatePurchaseTransaction(item, PlatformName, transaction, "purchase_error", DPointFailedEvent);
                } else {
                    state = State.Success;
                }
            }
        }

        static void QueryInventoryFailedEvent(string error)
        {
            Debug.LogFormat("購入済アイテムの取得失敗: {0}", error);
            Purchase.error = error;
            if (state == State.Buy) {
                PaymentData.Clear();
            }
            // Any inventory failure ends both Buy and Resume with Error; only a new purchase also
            // clears its stored payment.
            state = State.Error;
        }

        // 購入を実行し、実行結果を受け取る
        static void DPointTransactionEvent(CreatePurchaseTransactionResult result)
        {
            Debug.LogFormat("トランザクション発行 {0}", result.transaction_id);
            // A transaction id other than -1 means one was already recorded, so a repeated
            // callback does not start a second store purchase.
            if (PaymentData.DPointTransactionId == -1) { // リトライ時に多重処理を行わないように
                PaymentData.DPointTransactionId = result.transaction_id;
                var payload = new DPointPayload() { pointId=PaymentData.DPointItemId, transactionId=result.transaction_id };
                var productId = PaymentData.StoreProductId;
                // The payload ties the store purchase to the server transaction. For example,
                // pointId 5 and transactionId 42 are encoded here and read back in
                // DPointPurchaseSuccess.
                GoogleIAB.purchaseProduct(productId, Prime31.Json.encode(payload));
            }
        }

        static void PurchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
        {
            Debug.LogFormat("購入時のレシート通知: {0} {1}", purchaseData, signature);
        }

        static void PurchaseSucceededEvent(GooglePurchase purchase)
        {
            Debug.LogFormat("購入成功: {0}", purchase);
            // リトライの多重処理防止も兼ねて、購入成功時に保存する
            PaymentData.SavePurchase(purchase);
            // Adjustに購入を通知
            var sku = PaymentData.GetSku();
            if (sku != null)
            {
                // priceAmountMicros holds the price in millionths, so 120000000 gives 120; the
                // tracker is then sent that value times 100.
                var value = sku.priceAmountMicros / 1000000d;
                Adjust.trackRevenue(value*100);
                Debug.LogFormat("Adjust通知 {0}", value);
            }
            DPointPurchaseSuccess(purchase);
        }

        // 購入失敗
        static void PurchaseFailedEvent(string error, int code)
        {
            Debug.LogFormat("購入失敗: {0}", error);
            Purchase.error = error;
            var item = PaymentData.DPointItemId;
            var transaction = PaymentData.DPointTransactionId;
            // Code -1005 is reported to the server as purchase_cancel and ends in Cancel. Any
            // other code is reported as purchase_error.
            if (code == -1005) {
                ApiCall.UpdatePurchaseTransaction(item, PlatformName, transaction, "purchase_cancel", DPointCancelEvent);
            } else {
                ApiCall.UpdatePurchaseTransaction(item, PlatformName, transaction, "purchase_error", DPointFailedEvent);
            }
        }

        // 課金失敗
        static void DPointFailedEvent(UpdatePurchaseTransactionResult result)
        {
            // A failed new purchase ends in Error, while a retry that only had to close a failed
            // transaction counts as Success.
            if(state == State.Buy) {
                state = State.Error;
            }
            if(state == State.Resume) {
                state = State.Success;
            }
            PaymentData.Clear();
        }

        // 購入キャンセル
        static void DPointCancelEvent(UpdatePurchaseTransactionResult result)
        {
            // Cancel is set whatever the previous state was, which also ends Pay's wait.
            state = State.Cancel;
            PaymentData.Clear();
        }

        // 課金成功
        // 新規購入の場合は、purchaseSucceededEvent後に呼ばれて、支払済みの購入データが渡される
        // リトライ処理の場合は、queryInventoryに渡された購入データと照合され、queryInventorySucceededEvent後に呼ばれる
        static void DPointPurchaseSuccess(GooglePurchase purchase)
        {
            // Reads the ids back from the payload the purchase was made with, so this works the
            // same for a fresh purchase and for one found by a retry.
            var json = purchase.developerPayload;
            var payload = Prime31.Json.decode<DPointPayload>(json);
            ApiCall.CompleteAndroidPurchaseTransaction(payload.pointId, payload.transactionId, purchase.originalJson, purchase.productId, purchase.signature, DPointSuccessEvent);
        }

        // 消費成功
        static void DPointSuccessEvent(CompletePurchaseTransactionResult result)
        {
            GooglePurchase purchase = null;
            // For a new purchase, the copy saved by PurchaseSucceededEvent is stored locally and
            // the payment record is cleared.
            if (state == State.Buy) // 新規購入
            {
                purchase = PaymentData.GetPurchase();
                SavePurchaseData(purchase);
                PaymentData.Clear();
            }
            if (state == State.Resume) // リトライ
            {
                // A retry removes the head of resumes, which is the same item
                // DPointPurchaseSuccess received through Peek.
                purchase = resumes.Dequeue();
                SavePurchaseData(purchase);
                // The payment record is cleared only when this retried item is the product of the
                // interrupted payment.
                if (PaymentData.StoreProductId == purchase.productId) 
                {
                    PaymentData.Clear();
                }
            }
            if(purchase != null) {
                // Consuming comes last, after the local save. ConsumePurchaseSucceededEvent then
                // finishes Buy or moves the retry on to the next item.
                GoogleIAB.consumeProduct(purchase.productId);
            }
        }
        
        // 退会防止の差分
        static void SavePurchaseData(GooglePurchase purchase)
        {
            var json = purchase.developerPayload;
            var payload = Prime31.Json.decode<DPointPayload>(json);
            PurchaseData.SavePurchase(new PurchaseEngine.Purchase() {
                DPointId = payload.pointId,
                DPointTransaction = payload.transactionId,
                ProductId = purchase.productId,
                OrderId = purchase.orderId,
                Signature = purchase.signature,
                Data = purchase.originalJson,
            });
        }

        // 成功時
        static void ConsumePurchaseSucceededEvent(GooglePurchase purchase)
        {
            Debug.Log("消費成功: " + purchase);
            if (state == State.Buy)
            {
                state = State.Success;
            }
            if (state == State.Resume)
            {
                // While resumes still holds items, the next head is completed the same way, so
                // retried purchases are handled strictly one after another.
                if (0 < resumes.Count)
                {
                    DPointPurchaseSuccess(resumes.Peek());
                }
                else if(PaymentData.IsPayment) {
                    // With the queue empty, a payment that is still recorded is closed on the
                    // server as purchase_error, as in the inventory branch.
                    var item = PaymentData.DPointItemId;
                    var transaction = PaymentData.DPointTransactionId;
                    ApiCall.UpdatePurchaseTransaction(item, PlatformName, transaction, "purchase_error", DPointFailedEvent);
                } else {
                    state = State.Success;
                }
            }
        }

        // 消費失敗時
        static void ConsumePurchaseFailedEvent(string error)
        {
            Debug.LogFormat("消費失敗: {0}", error);
            Purchase.error = error;
            if (state == State.Buy)
            {
                // 購入終了表示を行い状態が判断できないを伝える
                state = State.Success;
            }
            // A consume failure during a retry ends it with Error. The rest of resumes stays
            // unprocessed until the next Resume clears it.
            if (state == State.Resume)
            {
                state = State.Error;
            }
        }

        /// <summary> 購入処理のリトライ（消費されていない、その他失敗）を行います。 </summary>
        static void _Resume(List<string> productIds)
        {
            // Leftovers from an earlier retry are dropped, and the inventory query refills the
            // queue.
            resumes.Clear();

            // 支払い中なら一緒に処理できる
            var productId = PaymentData.StoreProductId;
            if(!string.IsNullOrEmpty(productId)) {
                // -1 means no server transaction was created for the recorded payment, so there is
                // nothing to complete and the record is dropped.
                if(PaymentData.DPointTransactionId == -1) {
                    PaymentData.Clear(); // 物理的にキャンセルした場合
                } else if (!productIds.Contains(productId)) {
                    // Otherwise the interrupted product joins the query without duplicates. An
                    // empty list from ResumeEnqueue therefore checks only this product.
                    productIds.Add(productId);
                }
            }

            if(0 < productIds.Count) {
                GoogleIAB.queryInventory(productIds.ToArray());
            }
            else {
                // With no product to check, the retry succeeds at once.
                state = State.Success;
            }
        }

        /// <summary> プラグインを終了します。 </summary>
        static void _Quit()
        {
            GoogleIAB.unbindService();
        }

        /// <summary> デリゲートを初期化します。 </summary>
        static public void Init()
        {
            _Init();
        }

        /// <summary>
        /// 商品の購入を実行します。
        /// </summary>
        static public void Pay(int pointId, string productId)
        {
            // state is set before _Pay, so Manager's wait loop sees Buy even if _Pay then changes
            // it to Error.
            state = State.Buy;
            _Pay(pointId, productId);
        }

        /// <summary>
        /// リトライの実行をします。
        /// </summary>
        static public void Resume(List<string> productIds)
        {
            state = State.Resume;
            _Resume(productIds);
        }

        /// <summary>
        /// 支払い処理を終了します。
        /// </summary>
        static public void Quit()
        {
            _Quit();
        }
    }
}
