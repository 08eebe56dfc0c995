/*
 * Static client for the game's HTTP API. Each public method builds a URL under
 * MakenConfig.Api.URL, fills a request object derived from ApiRequest, and passes it to
 * RequestGet, RequestPost, RequestPut or RequestPlainPost. Those helpers stamp a fresh request
 * token and MessagePack-encode the body, AES-encrypted except in RequestPlainPost; SendRequest
 * then sets the content-type and session headers and hands the request to RequestManager. Replies
 * return through the closure built by RequestUnpack, which decrypts or plainly unpacks by response
 * content type, sends server errors to maintenance, confirm or message screens, and otherwise
 * calls the typed callback and queues notices. Two static fields are shared by every call:
 * sessionId, sent as X-Session, and cipherKey, which Login or Register must set before any
 * encrypted request goes out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using UnityEngine;
using MsgPack;
using Api;
using Nordatro;
using Model;
using BestHTTP;
using DateTime = System.DateTime;

public static class ApiCall
{
    /// <summary>
    /// Rijndael block size in bits. At 128 the cipher is equivalent to AES, and the IV must be 16
    /// bytes, which is why cipherIVLength is 16.
    /// </summary>
    private const int cipherBlockSize = 128;
    /// <summary>
    /// Requested key size in bits, set before Key is assigned. A 32-byte cipherKey matches it;
    /// assigning Key afterward sets the effective size from the key's own length.
    /// </summary>
    private const int cipherKeySize = 256;
    private const int cipherIVLength = 16;
    /// <summary>
    /// Source of the pre-session key. Login and Register copy its UTF-8 bytes into cipherKey before
    /// sending, so both of those exchanges are encrypted with it rather than with a server-issued
    /// key.
    /// </summary>
    private const string cipherPassword = "CIPHER_PASSWORD_PLACEHOLDER_0000";
    /// <summary>
    /// Content type for unencrypted MessagePack bodies. RequestUnpack compares the response header
    /// against it with exact string equality.
    /// </summary>
    private const string msgpackContentType = "application/x-msgpack";
    /// <summary>
    /// Content type for an encrypted body, made of a 16-byte IV followed by the ciphertext of
    /// MessagePack bytes. A response carrying this type is routed to DecryptUnpack.
    /// </summary>
    private const string encryptedContentType = "application/x-maken2";

    /// <summary>
    /// Current server session, or null after Logout and before Login's reply arrives. SendRequest
    /// adds it as the X-Session header whenever it is non-null.
    /// </summary>
    private static string sessionId = null;
    public static string SessionId
    {
        get { return sessionId; }
    }

    /// <summary>
    /// Key shared by PackEncrypt and DecryptUnpack. It stays null until Login or Register assigns
    /// it. Login later replaces it with the server's key inside its reply handler, so every request
    /// sent before that reply uses the constant-derived key.
    /// </summary>
    private static byte[] cipherKey = null;

    /// <summary>
    /// Platform number sent by Login, Register and CheckVersion. It is fixed at compile time to
    /// Android, value 2 of the Platform enum declared below; UpdatePushToken takes its platform as
    /// a parameter instead.
    /// </summary>
    private const int platformCode = (int) Platform.Android;

    /// <summary>
    /// Common sender behind every call. It chooses headers only: the bytes in data must already
    /// match enableEncryption, which the encrypted helpers and RequestPlainPost each handle. The
    /// retry flags and timeout are passed unchanged to RequestManager, and in this class the
    /// callback is always a closure made by RequestUnpack.
    /// </summary>
    private static void SendRequest(
        HTTPMethods method,
        string url,
        byte[] data,
        Action<WWWWrapper> callback = null,
        bool enableRetry = true,
        bool autoRetry = false,
        bool enableEncryption = true,
        double timeout = 5)
    {
        Debug.LogFormat("{0} {1}", method, url);

        Dictionary<string, string> headers = new Dictionary<string, string>();

        // Content-Type and Accept always name the same format, so each request asks for a reply in
        // the encoding it was sent in.
        if (enableEncryption)
        {
            headers.Add("Content-Type", encryptedContentType + "; charset=utf-8");
            headers.Add("Accept", encryptedContentType);
        }
        else
        {
            headers.Add("Content-Type", msgpackContentType + "; charset=utf-8");
            headers.Add("Accept", msgpackContentType);
        }

        // Login and Register clear the session first, so their requests go out without this header
        // even after an earlier login.
        if (sessionId != null)
        {
            headers.Add("X-Session", sessionId);
        }

        RequestManager.Instance.SendRequest(
            method,
            url,
            data,
            headers,
            callback,
            enableRetry,
            autoRetry,
            timeout);
    }

    /// <summary>
    /// Turns a typed callback into the WWWWrapper handler that RequestManager expects. The returned
    /// closure either unpacks and delivers, shows an error screen, or only logs. With showError
    /// false, a 200 reply that carries error_type is delivered to the callback like a success, so
    /// those callers must check error_type themselves.
    /// </summary>
    private static Action<WWWWrapper> RequestUnpack<T>(Action<T> callback, bool showError = true) where T : ApiResponse
    {
        return (www) =>
        {
            bool isError = false;
            string errorType = null;
            string errorMessage = null;

            // A null wrapper is reported as a null response: the callback receives null and no
            // error screen is shown.
            if (www == null)
            {
                callback(null);
                return;
            }

            // An unfinished exchange is only logged. The callback is never called for it and no
            // error is shown.
            if (!www.isDone)
            {
                Debug.Log("www is not done");
                return;
            }

            string contentType = www.GetHeader("CONTENT-TYPE");
            // The format is taken from the response's own header, not from the request's
            // encryption flag. A plain request can therefore receive and decrypt an encrypted
            // reply, which then needs cipherKey. The match is exact, so a header with parameters
            // appended, such as "; charset=utf-8", counts as unrecognized and takes the error
            // branch.
            bool isRecognizedContentType = contentType == msgpackContentType ||
                                           contentType == encryptedContentType;
            bool isEncrypted = contentType == encryptedContentType;

            try
            {
                int status = www.GetStatus();

                // Only a 200 status with one of the two MessagePack types is unpacked. Any other
                // status or type, for example a 500 with an HTML body, is marked as an error
                // without reading the body.
                if (isRecognizedContentType && status == 200)
                {
                    T res = Unpack<T>(www.responseData, isEncrypted);
                    // A 200 reply can still carry an application error in error_type. With
                    // showError on, it is sent to the error screens below and the callback is
                    // skipped. With showError off, the same reply takes the else branch and
                    // reaches the callback.
                    if (showError && !string.IsNullOrEmpty(res.error_type))
                    {
                        isError = true;
                        errorType = res.error_type;
                        errorMessage = res.error_message;
                        Debug.LogFormat("error_type: {0}", errorType);
                        Debug.LogFormat("error_message: {0}", errorMessage);
                    }
                    else
                    {
                        // The callback runs before notices are queued and inside the try block. A
                        // CryptographicException thrown from the callback itself is therefore
                        // handled like a decryption failure.
                        if (callback != null)
                        {
                            callback(res);
                        }

                        // Notices can ride on any successful response. Each one is logged and
                        // handed to Nordatro.Notice in array order, after the callback has
                        // returned.
                        if (res.notices != null && res.notices.Length > 0)
                        {
                            foreach (Model.Notice notice in res.notices)
                            {
                                Debug.LogFormat("notice : {0}", notice.title);
                                Nordatro.Notice.Enqueue(notice);
                            }
                        }
                    }
                }
                else
                {
                    // Transport or format failure: isError is set but errorType stays null, so the
                    // last, generic branch below handles it whenever showError is on.
                    isError = true;
                    Debug.LogFormat("status: {0}", status);
                    Debug.LogFormat("www.error: {0}", www.error);
                    Debug.LogFormat("content-type: {0}", contentType);
                }
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                Debug.LogFormat("response length: {0}", www.responseData.Length.ToString());
                Debug.LogFormat("response(base64): {0}", Convert.ToBase64String(www.responseData));

                if (showError)
                {
                    errorMessage = "エラーが発生しました";
                    SceneFront.TryShowConfirm(errorMessage, () => { Application.LoadLevel("Title"); });
                }
                return;
            }

            // Dispatch on the server's error_type. Each branch falls back to built-in text when
            // the server sent no message. SessionExpired shows a confirm dialog. Any other value,
            // including null from a failed transport, shows a message. Both of those load Title
            // when dismissed. Maintenance loads its scene at once, without waiting for user input.
            if (showError && isError)
            {
                if (errorType == "Maintenance")
                {
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = "ただいまメンテナンス中です";
                    }
                    // The loading indicator is hidden before the scene switch, so it does not stay
                    // visible over the maintenance screen.
                    SceneFront.TryShowLoading(false, true);
                    // The message is handed over through a static on the maintenance scene, so it
                    // must be stored before LoadLevel runs.
                    MaintenanceEngine.MaintenanceScene.ErrorMessage = errorMessage;
                    Application.LoadLevel("Maintenance");
                }
                else if (errorType == "SessionExpired")
                {
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = "エラーが発生しました";
                    }
                    // Unlike the generic branch below, this uses a confirm dialog, and it also
                    // returns to Title on dismissal.
                    SceneFront.TryShowConfirm(errorMessage, () => { Application.LoadLevel("Title"); });
                }
                else
                {
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = "エラーが発生しました。\nタイトル画面に戻ります。";
                    }
                    SceneFront.TryShowMessage(errorMessage, () => { Application.LoadLevel("Title"); });
                }
            }
        } ;
    }

    /// <summary>
    /// GET with no body. The headers still declare the encrypted type, so the reply is requested
    /// encrypted and cipherKey is needed to read it. Unlike the POST and PUT helpers, this one
    /// takes a timeout; GetMasterData is the only caller that changes it.
    /// </summary>
    private static void RequestGet<T>(string url, Action<T> callback, bool showError = true, bool enableRetry = true, bool autoRetry = false, double timeout = 5) where T : ApiResponse
    {
        SendRequest(HTTPMethods.Get, url, null, RequestUnpack(callback, showError), enableRetry, autoRetry, true, timeout);
    }

    /// <summary>
    /// The token is written into the caller's object before packing, so every send gets a new
    /// token, including a reused object such as a FinishBattleRequest. Pack always encrypts, so
    /// cipherKey must already be set.
    /// </summary>
    private static void RequestPost<T>(string url, ApiRequest obj, Action<T> callback, bool showError = true, bool enableRetry = true, bool autoRetry = false) where T : ApiResponse
    {
        obj.SetRequestToken();
        byte[] data = Pack(obj);
        SendRequest(HTTPMethods.Post, url, data, RequestUnpack(callback, showError), enableRetry, autoRetry);
    }

    /// <summary>
    /// CheckVersion is the only caller. Both the body and the headers are plain MessagePack, so
    /// sending does not need cipherKey, and autoRetry is always false on this path.
    /// </summary>
    private static void RequestPlainPost<T>(string url, ApiRequest obj, Action<T> callback, bool showError = true, bool enableRetry = true) where T : ApiResponse
    {
        // 未暗号化かつ未圧縮でリクエスト送信する [ver.3]
        obj.SetRequestToken();
        MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
        byte[] data = packer.Pack(obj);
        SendRequest(HTTPMethods.Post, url, data, RequestUnpack(callback, showError), enableRetry, autoRetry: false, enableEncryption: false);
    }

    /// <summary>
    /// Same as RequestPost with the PUT verb. The token refresh and the always-encrypted body work
    /// the same way.
    /// </summary>
    private static void RequestPut<T>(string url, ApiRequest obj, Action<T> callback, bool showError = true, bool enableRetry = true, bool autoRetry = false) where T : ApiResponse
    {
        obj.SetRequestToken();
        byte[] data = Pack(obj);
        SendRequest(HTTPMethods.Put, url, data, RequestUnpack(callback, showError), enableRetry, autoRetry);
    }

    /// <summary>
    /// Single point where request bodies for RequestPost and RequestPut are encoded; it always
    /// delegates to encryption.
    /// </summary>
    private static byte[] Pack(object obj)
    {
        return PackEncrypt(obj);
    }

    /// <summary>
    /// Mirror of Pack for replies. isEncrypted comes from the response content type that
    /// RequestUnpack detected.
    /// </summary>
    private static T Unpack<T>(byte[] data, bool isEncrypted)
    {
        if (isEncrypted)
        {
            return DecryptUnpack<T>(data);
        }
        else
        {
            MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
            return packer.Unpack<T>(data);
        }
    }

    /// <summary>
    /// Output is the 16-byte IV followed by AES-256-CBC ciphertext of the MessagePack bytes;
    /// DecryptUnpack reads this exact layout. PKCS7 always adds between 1 and 16 bytes to reach a
    /// multiple of 16. A 20-byte payload becomes 32 bytes of ciphertext, 48 in total. A 32-byte
    /// payload gains a full padding block: 48 bytes of ciphertext, 64 in total.
    /// </summary>
    private static byte[] PackEncrypt(object obj)
    {
        using (var encryptedStream = new MemoryStream())
        {
            using (var cipher = new RijndaelManaged())
            {
                cipher.BlockSize = cipherBlockSize;
                cipher.KeySize = cipherKeySize;
                cipher.Mode = CipherMode.CBC;
                cipher.Padding = PaddingMode.PKCS7;
                // Null, or a length that Rijndael does not accept (16, 24 or 32 bytes), throws
                // here, before anything is sent. An accepted length overrides the KeySize set just
                // above.
                cipher.Key = cipherKey;

                byte[] iv = new byte[cipherIVLength];
                var crypt = new RNGCryptoServiceProvider();
                // A new random IV is made for each request, and GetNonZeroBytes leaves no zero
                // byte in it. The IV is sent in clear so the receiver can rebuild the cipher.
                crypt.GetNonZeroBytes(iv);

                cipher.IV = iv;

                ICryptoTransform encryptor = cipher.CreateEncryptor(cipher.Key, cipher.IV);

                // The IV is written before the CryptoStream is attached, so it stays unencrypted
                // and fills exactly the first 16 bytes.
                encryptedStream.Write(iv, 0, cipherIVLength);

                // Disposing the CryptoStream writes the final padded block; reading
                // encryptedStream before this block closes would miss that block. Disposal also
                // closes encryptedStream, but MemoryStream.ToArray still works on a closed stream.
                using (var cryptoStream = new CryptoStream(encryptedStream, encryptor,
                    CryptoStreamMode.Write))
                {
                    var packer = new MsgPack.ObjectPacker();
                    packer.Pack(cryptoStream, obj);
                }

                return encryptedStream.ToArray();
            }
        }
    }

    /// <summary>
    /// Inverse of PackEncrypt. The first 16 bytes become the IV, and the rest is decrypted with
    /// whatever cipherKey holds when the reply arrives. The plaintext is then unpacked as T. A key
    /// or data mismatch surfaces as an exception, which RequestUnpack handles if it is a
    /// CryptographicException.
    /// </summary>
    private static T DecryptUnpack<T>(byte[] data)
    {
        using (var encryptedStream = new MemoryStream(data))
        {
            using (var cipher = new RijndaelManaged())
            {
                cipher.BlockSize = cipherBlockSize;
                cipher.KeySize = cipherKeySize;
                cipher.Mode = CipherMode.CBC;
                cipher.Padding = PaddingMode.PKCS7;
                cipher.Key = cipherKey;

                byte[] iv = new byte[cipherIVLength];
                // After this read the stream is positioned at the ciphertext, which is where the
                // CryptoStream below starts reading.
                int bytes = encryptedStream.Read(iv, 0, cipherIVLength);
                cipher.IV = iv;

                ICryptoTransform decryptor = cipher.CreateDecryptor(cipher.Key, cipher.IV);

                using (var cryptoStream = new CryptoStream(encryptedStream, decryptor, CryptoStreamMode.Read))
                using (var output = new MemoryStream())
                {
                    int readByte;
                    // Decrypts one byte at a time into a buffer, so the whole plaintext is in
                    // memory before MessagePack unpacking starts. The padding check runs when the
                    // CryptoStream reaches the end of the data.
                    while ((readByte = cryptoStream.ReadByte()) != -1)
                    {
                        output.WriteByte((byte)readByte);
                    }
                    var packer = new MsgPack.ObjectPacker();

                    return packer.Unpack<T>(output.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Base of every request body in this class. The Request* helpers fill request_token just
    /// before packing, so callers never set it themselves.
    /// </summary>
    public class ApiRequest
    {
        public string request_token;

        public void SetRequestToken()
        {
            // The "N" format gives 32 lowercase hexadecimal digits with no hyphens, and each call
            // makes a new value.
            request_token = Guid.NewGuid().ToString("N");
        }
    }

    // ==========================================================
    // ApiCalls
    // ==========================================================
    public static void DummyCallback(EmptyResponse callback)
    {
    }

    // 認証
    private class LoginRequest : ApiRequest
    {
        public string unique_key;
        public int platform;
        public string device;
        public string os_version;
        public string app_version;
    }

    public static void Login(string uniqueKey, string device, string osVersion, Action<LoginResult> callback)
    {
        // Shorter overload: it sends an empty app_version.
        Login(uniqueKey, device, osVersion, string.Empty, callback);
    }
    
    public static void Login(string uniqueKey, string device, string osVersion, string appVersion, Action<LoginResult> callback)
    {
        // Clears the session first, so the login request carries no X-Session header from an
        // earlier session.
        Logout();

        string url = MakenConfig.Api.URL + "/login";
        LoginRequest req = new LoginRequest()
        {
            unique_key = uniqueKey,
            platform = platformCode,
            device = device,
            os_version = osVersion,
            app_version = appVersion
        };

        // The login request is encrypted with the constant-derived key, and its reply is decrypted
        // with it too, because cipherKey is replaced only inside the handler, which runs after
        // unpacking.
        cipherKey = Encoding.UTF8.GetBytes(cipherPassword);

        RequestPost(url, req, (LoginResult result) =>
        {
            // Session and key are replaced before session_id is checked. From here on, every
            // request sends this session and uses the server's key, decoded from base64.
            sessionId = result.session_id;
            cipherKey = Convert.FromBase64String(result.encryption_key);

            // MenuManager.userId always gets the new id. UserManager.userId is overwritten only
            // when it already holds a non-zero id. For example, with UserManager.userId 0 and a
            // user_id of 42, only MenuManager becomes 42.
            if (Menu.UserManager.userId != 0)
            {
                Menu.MenuManager.userId = Menu.UserManager.userId = result.user_id;
            }
            else
            {
                Menu.MenuManager.userId = result.user_id;
            }


            Debug.Log("user_id: " + result.user_id.ToString());
            Debug.Log("session_id received: " + (result.session_id != null).ToString());

            // The caller's callback and the login flag run only when a session id came back.
            // Otherwise the login finishes with no callback at all.
            if (result.session_id != null)
            {
                callback(result);

                Menu.FlagManager.IsLogin = true; // ログインフラグを立てる
            }
        }, autoRetry: false);
    }

    public static void Logout()
    {
        // Only the session id is dropped; cipherKey keeps its value until the next Login or
        // Register replaces it.
        sessionId = null;
    }

    // 新規ユーザー登録
    private class RegisterRequest : ApiRequest
    {
        public string unique_key;
        public int platform;
    }

    public static void Register(string uniqueKey, Action<User> callback)
    {
        // Like Login, it clears the session and resets cipherKey to the constant-derived key. It
        // stores nothing from the reply, so the session stays empty until Login runs.
        Logout();

        string url = MakenConfig.Api.URL + "/register";
        RegisterRequest req = new RegisterRequest()
        {
            unique_key = uniqueKey,
            platform = platformCode,
        };

        cipherKey = Encoding.UTF8.GetBytes(cipherPassword);

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 武器図鑑
    public static void GetUserWeapons(Action<UserWeaponList> callback)
    {
        // Plain GET; like every GET here, the reply is requested encrypted and read with the
        // current cipherKey.
        string url = MakenConfig.Api.URL + "/user_weapons";

        RequestGet(url, callback);
    }

    // ジョブ図鑑
    public static void GetUserJobs(Action<UserJobList> callback)
    {
        string url = MakenConfig.Api.URL + "/user_jobs";

        // Same GET pattern as the weapon list, for jobs.
        RequestGet(url, callback);
    }

    // デッキの取得
    public static void GetUserDecks(Action<UserDeckList> callback)
    {
        string url = MakenConfig.Api.URL + "/user_decks";

        // This overload sends no deck_type; the next one adds it to the query.
        RequestGet(url, callback);
    }

    // 指定デッキタイプのデッキを取得
    public static void GetUserDecks(int deckType, Action<UserDeckList> callback)
    {
        // deck_type is formatted as a decimal integer, so deck type 2 gives
        // "/user_decks?deck_type=2".
        string url = MakenConfig.Api.URL + string.Format("/user_decks?deck_type={0}", deckType);

        RequestGet(url, callback);
    }

    // デッキ編成設定のデータを取得
    public static void GetUserDeckData(Action<UserDeckData> callback)
    {
        // Fixed path under user_decks, separate from the per-deck endpoints.
        string url = MakenConfig.Api.URL + "/user_decks/data";

        RequestGet(url, callback);
    }

    // デッキの編成設定
    public class UpdateUserDeckRequest : ApiRequest
    {
        /// <summary>
        /// Public so callers can build one entry per deck and collect the entries in
        /// UpdateUserDecksRequest.
        /// </summary>
        public int deck_type;
        public int sequence;
        public int user_job_id1;
        public int user_job_id2;
        public int user_job_id3;
        public int user_weapon_id1;
        public int user_weapon_id2;
        public int user_weapon_id3;
    }

    // デッキの一括編成設定
    public class UpdateUserDecksRequest : ApiRequest
    {
        /// <summary>
        /// Only the outer request gets a token from RequestPut. Each nested entry keeps whatever
        /// request_token it was given, null by default.
        /// </summary>
        public UpdateUserDeckRequest[] user_decks;
    }

    public static void UpdateUserDecks(UpdateUserDecksRequest req, Action<EmptyResponse> callback = null)
    {
        string url = MakenConfig.Api.URL + "/user_decks/bulk_update";

        // callback may be left out, because RequestUnpack checks for null before delivering a
        // successful reply.
        RequestPut(url, req, callback, autoRetry: false);
    }

    // デッキの名前を変更
    private class RenameUserDeckRequest : ApiRequest
    {
        public string name;
    }

    public static void RenameUserDeck(int userDeckId, string name, Action<EmptyResponse> callback)
    {
        // The deck id goes in the path and the new name in the encrypted body.
        string url = MakenConfig.Api.URL + string.Format("/user_decks/{0}/rename", userDeckId);
        RenameUserDeckRequest req = new RenameUserDeckRequest()
        {
            name = name
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    // 工房での修復
    private class RepairRequest : ApiRequest
    {
        public int dock_sequence;
        public bool use_emerald;
    }

    public static void RepairUserWeapon(int id, int dockSequence, bool useEmerald, Action<RepairResult> callback)
    {
        // The weapon id goes in the path; the dock slot and the use_emerald choice go in the body.
        string url = MakenConfig.Api.URL + string.Format("/user_weapons/{0}/repair", id);
        RepairRequest req = new RepairRequest()
        {
            dock_sequence = dockSequence,
            use_emerald = useEmerald,
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    // 工房での修復の確認
    private class RepairConfirmRequest : ApiRequest
    {
    }

    public static void RepairConfirmUserWeapon(int id, Action<RepairConfirmResult> callback)
    {
        // The body holds only the token; the weapon id travels in the path.
        string url = MakenConfig.Api.URL + string.Format("/user_weapons/{0}/repair_confirm", id);
        RepairConfirmRequest req = new RepairConfirmRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 工房図取得
    public static void GetDockData(Action<DockData> callback)
    {
        string url = MakenConfig.Api.URL + "/docks/data";

        // Plain GET of the dock data.
        RequestGet(url, callback);
    }

    // 鍛錬
    private class ReinforceRequest : ApiRequest
    {
        public int up_level;
    }

    public static void ReinforceUserWeapon(int id, int upLevel, Action<ReinforceResult> callback)
    {
        // The weapon id goes in the path; the requested up_level goes in the body.
        string url = MakenConfig.Api.URL + string.Format("/user_weapons/{0}/reinforce", id);
        ReinforceRequest req = new ReinforceRequest()
        {
            up_level = upLevel,
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    // エリクサーをはめる
    private class SupplyRequest : ApiRequest
    {
        public int[] id;
    }

    public static void SupplyUserWeapon(int[] id, Action<SupplyResult> callback)
    {
        // All ids go in one request at a fixed path. The array is passed to the packer exactly as
        // given.
        string url = MakenConfig.Api.URL + "/user_weapons/supply";
        SupplyRequest req = new SupplyRequest()
        {
            id = id
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    private class FavoriteUserWeaponRequest : ApiRequest
    {
        public bool value;
    }

    public static void FavoriteUserWeapon(int userWeaponId, bool value, Action<EmptyResponse> callback)
    {
        // The same PUT sets or clears the flag, depending on value.
        string url = MakenConfig.Api.URL + string.Format("/user_weapons/{0}/favorite", userWeaponId);
        FavoriteUserWeaponRequest req = new FavoriteUserWeaponRequest()
        {
            value = value
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    private class EvolutionUserWeaponRequest : ApiRequest
    {
    }

    public static void EvolveUserWeapon(int userWeaponId, Action<EvolutionResult> callback)
    {
        // The body holds only the token; the weapon id travels in the path.
        string url = MakenConfig.Api.URL + string.Format("/user_weapons/{0}/evolve", userWeaponId);
        EvolutionUserWeaponRequest req = new EvolutionUserWeaponRequest();

        RequestPut(url, req, callback, autoRetry: false);
    }

    public static void GetGachaGroups(Action<GachaGroupList> callback)
    {
        // Plain GET of the gacha groups.
        string url = MakenConfig.Api.URL + "/gacha_groups";

        RequestGet(url, callback);
    }

    // ガチャを回す
    private class DrawGachaRequest : ApiRequest
    {
        public int draw_count;
    }

    // アイテムでガチャを回す
    private class DrawTicketGachaRequest : ApiRequest
    {
        public int item_id;
        public int draw_count;
    }

    public static void DrawGacha(int id, Action<GachaResult> callback)
    {
        // Single draw: delegates with drawCount 1.
        DrawGacha(id, 1, callback);
    }

    public static void DrawGacha(int id, int drawCount, Action<GachaResult> callback)
    {
        // The gacha id goes in the path and draw_count in the body. DrawPaymentGacha posts to the
        // same path with transaction_id instead.
        string url = MakenConfig.Api.URL + string.Format("/gachas/{0}/draw", id);
        DrawGachaRequest req = new DrawGachaRequest()
        {
            draw_count = drawCount
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void DrawGachaByTicket(int itemId, int drawCount, Action<GachaResult> callback)
    {
        // Fixed path: the ticket item is named by item_id in the body rather than in the URL.
        string url = MakenConfig.Api.URL + "/gachas/draw_by_ticket";
        DrawTicketGachaRequest req = new DrawTicketGachaRequest()
        {
            item_id = itemId,
            draw_count = drawCount,
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 課金ガチャを回すための時刻を記録する
    private class GachaConfirmRequest : ApiRequest
    {
    }

    public class GachaConfirmResponse : ApiResponse
    {
        /// <summary>
        /// Returned by ConfirmPaymentGacha. This number is what DrawPaymentGacha takes as
        /// transactionId.
        /// </summary>
        public int transaction_id;
    }

    public static void ConfirmPaymentGacha(int id, Action<GachaConfirmResponse> callback)
    {
        // First half of the paid-draw pair. The reply's transaction_id must be kept and passed to
        // DrawPaymentGacha.
        string url = MakenConfig.Api.URL + string.Format("/gachas/{0}/confirm", id);
        GachaConfirmRequest req = new GachaConfirmRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 時刻が記録された課金ガチャを回す
    private class DrawPaymentGachaRequest : ApiRequest
    {
        public int transaction_id;
    }

    public static void DrawPaymentGacha(int id, int transactionId, Action<GachaResult> callback)
    {
        // Same path as DrawGacha. This body type has transaction_id and no draw_count field at
        // all.
        string url = MakenConfig.Api.URL + string.Format("/gachas/{0}/draw", id);
        DrawPaymentGachaRequest req = new DrawPaymentGachaRequest()
        {
            transaction_id = transactionId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // バトルを開始する
    private class StartBattleRequest : ApiRequest
    {
        public int quest_id;
        public int user_deck_sequence;
        public int difficulty;
    }

    public static void StartBattle(int userDeckSequence, int questId, int difficulty, Action<BattleSession> callback)
    {
        // Creates a battle session; all three parameters travel in the body.
        string url = MakenConfig.Api.URL + "/battle_sessions";
        StartBattleRequest req = new StartBattleRequest()
        {
            user_deck_sequence = userDeckSequence,
            quest_id = questId,
            difficulty = difficulty,
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // バトルを終了する
    public class FinishBattleRequest : ApiRequest
    {
        /// <summary>
        /// Public, unlike most request classes, because callers fill it in and pass it to
        /// FinishBattle, FinishMultiBattle or FinishPvpBattle.
        /// </summary>
        public string result;
        public int clear_time;
        public bool blaze_drive_finish; // ブレイズドライブで倒したかどうか
        public bool no_knock_down;// 敵のノックを０回に抑えたかどうか。
        public bool no_guard;// ガードせずクリアしたかどうか
        public bool all_guard;//すべてガードしてクリアしたかどうか
        public bool break_finish;// 壊変状態で倒したかどうか。

        public int[] weapon_hps; // 終了時のHP
        public int[] weapon_lps; // 終了時のLP
        public long[] given_damages; // 武器毎に与えたダメージ

        public int[] quest_wave_enemy_ids; // 倒した敵の
        public int got_ruby;

        public bool diverged;
        /// <summary>
        /// FinishBattle fills battle_session_id and FinishMultiBattle fills room_id.
        /// FinishPvpBattle leaves both as the caller set them, 0 by default.
        /// </summary>
        public int battle_session_id;
        public int room_id;
        public string log;
    }

    public static void FinishBattle(int id, FinishBattleRequest req, Action<BattleResult> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/battle_sessions/{0}/finish", id);
        // Writes the session id into the caller's object as well as into the path, so a later
        // reuse of that object still carries this id.
        req.battle_session_id = id;

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ハントを開始
    private class StartHuntRequest : ApiRequest
    {
        public int user_deck_sequence;
        public int hunt_quest_id;
    }

    public static void StartHunt(int userDeckSequence, int huntQuestId, Action<HuntSession> callback)
    {
        // POST creates a hunt session; GetHuntSessions reads the same path with GET.
        string url = MakenConfig.Api.URL + "/hunt_sessions";
        StartHuntRequest req = new StartHuntRequest()
        {
            user_deck_sequence = userDeckSequence,
            hunt_quest_id = huntQuestId,
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void GetHuntSessions(Action<HuntSessionList> callback)
    {
        // Same path as StartHunt; only the verb separates listing from starting.
        string url = MakenConfig.Api.URL + "/hunt_sessions";

        RequestGet(url, callback);
    }

    // ハント結果確認
    private class ConfirmHuntResultRequest : ApiRequest
    {
    }

    public static void ConfirmHuntResult(int huntSessionId, Action<HuntHistory> callback)
    {
        // The hunt session id goes in the path and the body holds only the token.
        string url = MakenConfig.Api.URL + string.Format("/hunt_sessions/{0}/confirm_result", huntSessionId);
        ConfirmHuntResultRequest req = new ConfirmHuntResultRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ハントクエストの情報を取得
    public static void GetUserHuntQuests(Action<UserHuntQuestList> callback)
    {
        // Plain GET of hunt quests.
        string url = MakenConfig.Api.URL + "/user_hunt_quests";

        RequestGet(url, callback);
    }

    // ハントを中断
    private class CancelHuntRequest : ApiRequest
    {
    }

    public static void CancelHunt(int huntSessionId, Action<HuntSession> callback)
    {
        // come_back path. The body is a field-less request class, so it carries only the token.
        string url = MakenConfig.Api.URL + string.Format("/hunt_sessions/{0}/come_back", huntSessionId);
        ConfirmHuntResultRequest req = new ConfirmHuntResultRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // プレゼントボックスの内容を取得
    public static void GetUserGifts(Action<UserGiftList> callback)
    {
        // Plain GET of gifts.
        string url = MakenConfig.Api.URL + "/user_gifts";

        RequestGet(url, callback);
    }

    // プレゼントを受け取る
    private class ReceiveUserGiftRequest : ApiRequest
    {
        public int[] id;
    }

    public static void ReceiveUserGifts(int[] id, Action<ReceiveGiftResult> callback)
    {
        // All ids go in one request; the single-id and gid overloads below use this same path.
        string url = MakenConfig.Api.URL + "/user_gifts/receive";
        ReceiveUserGiftRequest req = new ReceiveUserGiftRequest()
        {
            id = id
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void ReceiveUserGift(int id, Action<ReceiveGiftResult> callback)
    {
        // Wraps the id in a one-element array and reuses the batch call.
        ReceiveUserGifts(new int[] {id}, callback);
    }

    // プレゼントを受け取る(一括)
    private class ReceiveAllUserGiftRequest : ApiRequest
    {
    }

    public static void ReceiveAllUserGifts(Action<ReceiveGiftResult> callback)
    {
        // Claims every gift. A later overload adds a timestamp to the same endpoint.
        string url = MakenConfig.Api.URL + "/user_gifts/receive_all";
        ReceiveAllUserGiftRequest req = new ReceiveAllUserGiftRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 拠点トップで使用:自分のデータを取得
    public static void GetMyData(Action<MyData> callback)
    {
        // Plain GET of the caller's own data. UpdateTitle also returns this type.
        string url = MakenConfig.Api.URL + "/my/data";

        RequestGet(url, callback);
    }

    // エリアの詳細データを取得する
    public static void GetUserQuests(int dungeon_id, Action<UserQuestList> callback)
    {
        // dungeon_id is added as a decimal number, so 12 gives "/user_quests?dungeon_id=12".
        string url = MakenConfig.Api.URL + "/user_quests?dungeon_id=" + dungeon_id.ToString();

        RequestGet(url, callback);
    }

    // エリアの詳細データを取得する こちらはエリアIdで検索
    public static void GetUserQuestsByArea(int area_id, Action<UserQuestList> callback)
    {
        // Same endpoint as GetUserQuests, filtered by area_id instead of dungeon_id.
        string url = MakenConfig.Api.URL + "/user_quests?area_id=" + area_id.ToString();

        RequestGet(url, callback);
    }

    // ユーザーのアイテム一覧情報を取得
    public static void GetUserItems(Action<UserItemList> callback)
    {
        string url = MakenConfig.Api.URL + "/user_items";
        // Plain GET of every item.
        RequestGet(url, callback);
    }

    // チケットのアイテム一覧を取得
    public static void GetTicketUserItems(Action<UserItemList> callback)
    {
        string url = MakenConfig.Api.URL + "/user_items/ticket";
        // Subset path under user_items; GetPvpUserItems uses the same form.
        RequestGet(url, callback);
    }

    // アイテムを使用する
    private class UseItemRequest : ApiRequest
    {
        public int item_id;
        public int user_weapon_id;
        public int quantity;
    }

    public static void UseItem(int itemId, int userWeaponId, Action<UseItemResult> callback)
    {
        string url = MakenConfig.Api.URL + "/user_items/use";

        // Quantity is fixed at 1; the next overload takes it as a parameter.
        UseItemRequest req = new UseItemRequest()
        {
            item_id = itemId,
            user_weapon_id = userWeaponId,
            quantity = 1
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void UseItem(int itemId, int userWeaponId, int quantity, Action<UseItemResult> callback)
    {
        string url = MakenConfig.Api.URL + "/user_items/use";

        UseItemRequest req = new UseItemRequest()
        {
            item_id = itemId,
            user_weapon_id = userWeaponId,
            quantity = quantity
        };

        // Same endpoint as the previous overload, with a caller-chosen quantity.
        RequestPost(url, req, callback, autoRetry: false);
    }

    // アイテムを合成する
    private class ComposeItemRequest : ApiRequest
    {
        public int item_id;
        public int quantity;
    }

    public static void ComposeItem(int itemId, Action<ComposeItemResult> callback)
    {
        // Quantity is fixed at 1 here; the overload below takes it from the caller.
        string url = MakenConfig.Api.URL + "/user_items/compose";

        ComposeItemRequest req = new ComposeItemRequest()
        {
            item_id = itemId,
            quantity = 1 // 個数
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void ComposeItem(int itemId, int quantity, Action<ComposeItemResult> callback)
    {
        string url = MakenConfig.Api.URL + "/user_items/compose";

        ComposeItemRequest req = new ComposeItemRequest()
        {
            item_id = itemId,
            quantity = quantity
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // シャウトを取得
    public static void GetShoutMessages(int? from_time, Action<MessageList> callback)
    {
        string url = MakenConfig.Api.URL + "/shout_messages";

        // from_time is optional. Null sends no query, and a value adds ?from= with its decimal
        // form, so 1500 gives "/shout_messages?from=1500". The message getters below repeat this
        // pattern.
        if (from_time != null)
        {
            url = url + "?from=" + from_time.ToString();
        }
        RequestGet(url, callback);
    }

    // エリア受付を取得
    public static void GetAreaMessages(int area_id, int? from_time, Action<MessageList> callback)
    {
        // The area id goes in the path, followed by the optional from query.
        string url = MakenConfig.Api.URL + string.Format("/areas/{0}/messages", area_id);

        if (from_time != null)
        {
            url = url + "?from=" + from_time.ToString();
        }
        RequestGet(url, callback);
    }

    // イベント受付を取得
    public static void GetSallyMessages(int area_id, int? from_time, Action<MessageList> callback)
    {
        // Same shape as GetAreaMessages, on the sally_messages path.
        string url = MakenConfig.Api.URL + string.Format("/areas/{0}/sally_messages", area_id);

        if (from_time != null)
        {
            url = url + "?from=" + from_time.ToString();
        }
        RequestGet(url, callback);
    }

    // フォロー中ユーザーからのシャウトを取得
    public static void GetFollowingMessages(int? from_time, Action<MessageList> callback)
    {
        // Same optional from handling, without a path id.
        string url = MakenConfig.Api.URL + "/messages/following";
        if (from_time != null)
        {
            url = url + "?from=" + from_time.ToString();
        }
        RequestGet(url, callback);
    }

    // プライベートメッセージを取得
    public static void GetPrivateMessages(int? from_time, Action<MessageList> callback)
    {
        // Same optional from handling as the other message getters.
        string url = MakenConfig.Api.URL + "/messages/private";
        if (from_time != null)
        {
            url = url + "?from=" + from_time.ToString();
        }
        RequestGet(url, callback);
    }

    // リンクメッセージを取得
    public static void GetLinkMessages(int? from_time, Action<MessageList> callback)
    {
        // Same optional from handling as the other message getters.
        string url = MakenConfig.Api.URL + "/messages/link";
        if (from_time != null)
        {
            url = url + "?from=" + from_time.ToString();
        }
        RequestGet(url, callback);
    }

    public static void GetRecentMessages(int? from_time, Action<MessageList> callback)
    {
        string url = MakenConfig.Api.URL + "/messages/recent";
        if (from_time != null)
        {
            url = url + "?from=" + from_time.ToString();
        }
        // No error screen and no retry. A reply with error_type reaches the callback, a null
        // wrapper gives null, and non-200 replies or decryption failures are only logged and never
        // call the callback.
        RequestGet(url, callback, showError: false, enableRetry: false, autoRetry: false);
    }

    // メッセージを投稿する
    private class PostMessageRequest : ApiRequest
    {
        public string body;
        /// <summary>
        /// Left false by PostShoutMessage; only PostMessage's four-argument overload sets it.
        /// </summary>
        public bool serial;
    }

    public static void PostShoutMessage(string messageBody, Action<PostMessageResult> callback)
    {
        // Posts to the same /shout_messages path that GetShoutMessages reads.
        string url = MakenConfig.Api.URL + "/shout_messages";
        PostMessageRequest req = new PostMessageRequest()
        {
            body = messageBody,
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void PostMessage(int areaId, string messageBody, Action<PostMessageResult> callback)
    {
        // Delegates with serial false.
        PostMessage(areaId, messageBody, false,callback);
    }

    public static void PostMessage(int areaId, string messageBody, bool serial, Action<PostMessageResult> callback)
    {
        // The area id goes in the path; the body and the serial flag go in the encrypted body.
        string url = MakenConfig.Api.URL + string.Format("/areas/{0}/messages", areaId);
        PostMessageRequest req = new PostMessageRequest()
        {
            body = messageBody,
            serial = serial
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // メンションを送信
    private class SendMentionRequest : ApiRequest
    {
        public string message_body;
        public int cheer_history_id;
    }

    public static void SendMention(int userId, string messageBody, int cheerHistoryId, Action<PostMessageResult> callback)
    {
        // The target user goes in the path; the text and cheer history id go in the body.
        string url = MakenConfig.Api.URL + string.Format("/users/{0}/mention", userId);
        SendMentionRequest req = new SendMentionRequest()
        {
            message_body = messageBody,
            cheer_history_id = cheerHistoryId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 連携サイトに投稿された縁日を取得
    public static void GetSerialMessages(int? from_time, Action<MessageList> callback)
    {
        string url = MakenConfig.Api.URL + "/serial_messages";
        if (from_time != null)
        {
            url = url + "?from=" + from_time.ToString();
        }
        // Same optional from handling as the other message getters.
        RequestGet(url, callback);
    }

    // 連携サイトに縁日を投稿
    private class PostSerialMessageRequest : ApiRequest
    {
        public string body;
        public int user_invite_serial_id;
    }

    public static void PostSerialMessage(string messageBody, int userInviteSerialId, Action<PostMessageResult> callback)
    {
        // Same path as GetSerialMessages: GET reads it, POST writes to it.
        string url = MakenConfig.Api.URL + "/serial_messages";
        PostSerialMessageRequest req = new PostSerialMessageRequest()
        {
            body = messageBody,
            user_invite_serial_id = userInviteSerialId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 運営からのお知らせ
    public static void GetQuestionMessages(int? from_time, Action<MessageList> callback)
    {
        string url = MakenConfig.Api.URL + "/question_messages";
        if (from_time != null)
        {
            url = url + "?from=" + from_time.ToString();
        }
        // Same optional from handling; PostQuestionMessage posts to this same path.
        RequestGet(url, callback);
    }

    public static void PostQuestionMessage(string messageBody, Action<PostMessageResult> callback)
    {
        // Reuses PostMessageRequest, leaving serial false.
        string url = MakenConfig.Api.URL + "/question_messages";
        PostMessageRequest req = new PostMessageRequest()
        {
            body = messageBody,
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // プレイヤー情報
    private class RenameRequest : ApiRequest
    {
        public string name;
    }

    private class UpdateCommentRequest : ApiRequest
    {
        public string comment;
    }

    public static void Rename(string name, Action<UpdateUserResult> callback)
    {
        // Rename and UpdateComment each send their own one-field body through UpdateUser to the
        // same PUT /my.
        RenameRequest req = new RenameRequest()
        {
            name = name,
        };
        UpdateUser(req, callback);
    }

    public static void UpdateComment(string comment, Action<UpdateUserResult> callback)
    {
        // Same route as Rename, with a comment body instead of a name.
        UpdateCommentRequest req = new UpdateCommentRequest()
        {
            comment = comment,
        };
        UpdateUser(req, callback);
    }

    public static void UpdateUser(ApiRequest req, Action<UpdateUserResult> callback)
    {
        // Accepts any ApiRequest, so the caller's choice of subclass decides what the update
        // contains.
        string url = MakenConfig.Api.URL + "/my";

        RequestPut(url, req, callback, autoRetry: false);
    }

    // カロリー応援
    private class CheerRequest : ApiRequest
    {
    }

    public static void CheerBattle(int battleSessionId, Action<CheerResult> callback)
    {
        // The battle session id goes in the path; the body holds only the token.
        string url = MakenConfig.Api.URL + string.Format("/battle_sessions/{0}/cheer", battleSessionId);
        CheerRequest req = new CheerRequest();

        RequestPost(url, req, callback, autoRetry: false);

    }

    // 購入に関わるAPI
    public enum Generation
    {
        /// <summary>
        /// The numbers are what the server receives. GetDiamondPacks writes them into the query,
        /// and CreatePurchaseTransaction casts them to int.
        /// </summary>
        Under16 = 1,
        Under20 = 2,
        Adult = 3,
    }

    public static void GetDiamondPacks(Generation generation, Action<DiamondPackList> callback)
    {
        string url = MakenConfig.Api.URL + "/diamond_packs";
        // ToString("D") gives the underlying number, not the name, so Generation.Adult becomes
        // "?generation=3".
        url = url + "?generation=" + generation.ToString("D");

        RequestGet(url, callback);
    }

    private class CreatePurchaseTransactionRequest : ApiRequest
    {
        public int generation;
    }

    public static void CreatePurchaseTransaction(int diamondPackId, string platform,
                                                 Action<CreatePurchaseTransactionResult> callback)
    {
        // The platform string becomes a path segment, so pack 5 on "android" gives
        // "/dpoint/points/5/android/purchase_transactions". This overload leaves generation at 0,
        // which matches none of the Generation values.
        string url = MakenConfig.Api.URL + string.Format("/dpoint/points/{0}/{1}/purchase_transactions", diamondPackId, platform);
        CreatePurchaseTransactionRequest req = new CreatePurchaseTransactionRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void CreatePurchaseTransaction(int diamondPackId, string platform, Generation generation,
                                                 Action<CreatePurchaseTransactionResult> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/dpoint/points/{0}/{1}/purchase_transactions", diamondPackId, platform);
        // The enum is sent as its integer value, from 1 to 3.
        CreatePurchaseTransactionRequest req = new CreatePurchaseTransactionRequest() {generation = (int) generation};

        RequestPost(url, req, callback, autoRetry: false);
    }

    private class UpdatePurchaseTransactionRequest : ApiRequest
    {
    }

    public static void UpdatePurchaseTransaction(int diamondPackId, string platform, int purchaseTransactionId,
                                                 string status,
                                                 Action<UpdatePurchaseTransactionResult> callback)
    {
        // Every part of the transition is in the path, including status, which is inserted as
        // given. The body holds only the token.
        string url = MakenConfig.Api.URL + string.Format("/dpoint/points/{0}/{1}/purchase_transactions/{2}/{3}", diamondPackId, platform, purchaseTransactionId, status);
        UpdatePurchaseTransactionRequest req = new UpdatePurchaseTransactionRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    private class CompletePurchaseTransactionRequest : ApiRequest
    {
        /// <summary>
        /// Empty base class, so CompletePurchaseTransaction can take any store's receipt. The three
        /// subclasses below add the Android, iOS and Rakuten fields.
        /// </summary>
        public class Purchase
        {
        }

        public Purchase purchase;

        public class AndroidPurchase : Purchase
        {
            public string android_purchase_data;
            public string android_product_id;
            public string android_data_signature;
        }

        public class IosPurchase : Purchase
        {
            public string itunes_receipt;
            public string itunes_product_id;
        }

        public class RakutenPurchase : Purchase
        {
            public string rakuten_purchase_data;
            public string rakuten_product_id;
            public string rakuten_data_signature;
        }
    }


    /// <summary>
    /// Shared by the three public Complete* wrappers, which pick the platform segment and the
    /// matching Purchase subclass. It is the only call in this class that requests autoRetry.
    /// </summary>
    private static void CompletePurchaseTransaction(int diamondPackId, string platform, int purchaseTransactionId,
                                                    CompletePurchaseTransactionRequest.Purchase purchase,
                                                    Action<CompletePurchaseTransactionResult> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/dpoint/points/{0}/{1}/purchase_transactions/{2}/completion", diamondPackId, platform, purchaseTransactionId);
        CompletePurchaseTransactionRequest req = new CompletePurchaseTransactionRequest() { purchase = purchase };

        RequestPost(url, req, callback, autoRetry: true);
    }


    public static void CompleteAndroidPurchaseTransaction(int diamondPackId, int purchaseTransactionId,
                                                          string androidPurchaseData, string androidProductId,
                                                          string androidDataSignature,
                                                          Action<CompletePurchaseTransactionResult> callback)
    {
        CompletePurchaseTransactionRequest.AndroidPurchase purchase = new CompletePurchaseTransactionRequest.AndroidPurchase
        {
            android_purchase_data = androidPurchaseData,
            android_product_id = androidProductId,
            android_data_signature = androidDataSignature
        };

        // The platform segment is hard-coded as "android" here, separate from platformCode.
        CompletePurchaseTransaction(diamondPackId, "android", purchaseTransactionId, purchase, callback);
    }

    public static void CompleteIosPurchaseTransaction(int diamondPackId, int purchaseTransactionId,
                                                      string itunesReceipt, string itunesProductId,
                                                      Action<CompletePurchaseTransactionResult> callback)
    {
        CompletePurchaseTransactionRequest.IosPurchase purchase = new CompletePurchaseTransactionRequest.IosPurchase
        {
            itunes_receipt = itunesReceipt,
            itunes_product_id = itunesProductId
        };

        // The platform segment is hard-coded as "ios", and the purchase carries the receipt and
        // product id.
        CompletePurchaseTransaction(diamondPackId, "ios", purchaseTransactionId, purchase, callback);
    }

    public static void CompleteRakutenPurchaseTransaction(int diamondPackId, int purchaseTransactionId,
                                                          string rakutenPurchaseData, string rakutenProductId,
                                                          string rakutenDataSignature,
                                                          Action<CompletePurchaseTransactionResult> callback)
    {
        CompletePurchaseTransactionRequest.RakutenPurchase purchase =
            new CompletePurchaseTransactionRequest.RakutenPurchase
            {
                rakuten_purchase_data = rakutenPurchaseData,
                rakuten_product_id = rakutenProductId,
                rakuten_data_signature = rakutenDataSignature
            };

        // The platform segment is hard-coded as "rakuten", and the purchase carries the purchase
        // data, product id and signature.
        CompletePurchaseTransaction(diamondPackId, "rakuten", purchaseTransactionId, purchase, callback);
    }

    // シリアルコードを使用する
    private class UseSerialCodeRequest : ApiRequest
    {
        public string code;
    }

    public static void UseSerialCode(string serialCode, Action<UseSerialCodeResult> callback)
    {
        // The code travels in the encrypted body, not in the URL.
        string url = MakenConfig.Api.URL + "/serial_codes/use";
        var req = new UseSerialCodeRequest()
          {
              code = serialCode
          };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // マインドポイント回復手順
    private class MpRecoveryConfirmRequest : ApiRequest
    {
    }

    public class MpRecoveryConfirmResponse : ApiResponse
    {
        /// <summary>
        /// Returned by ConfirmMpRecovery. This number is what ExecuteMpRecovery sends back.
        /// </summary>
        public int transaction_id;
    }

    private class MpRecoveryRequest : ApiRequest
    {
        public int transaction_id;
    }

    public static void ConfirmMpRecovery(Action<MpRecoveryConfirmResponse> callback)
    {
        // First half of the MP recovery pair. Keep the transaction_id from the reply for
        // ExecuteMpRecovery.
        string url = MakenConfig.Api.URL + "/mp_recovery/confirm";
        MpRecoveryConfirmRequest req = new MpRecoveryConfirmRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void ExecuteMpRecovery(int transactionId, Action<Model.MpRecoveryResult> callback)
    {
        // Second half: the body sends back the transaction id that the confirm step returned.
        string url = MakenConfig.Api.URL + "/mp_recovery/execute";
        MpRecoveryRequest req = new MpRecoveryRequest()
        {
            transaction_id = transactionId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }


    // ユーザーをフォローする
    private class FollowRequest : ApiRequest
    {
    }

    public static void FollowUser(int userId, Action<EmptyResponse> callback)
    {
        // The target user goes in the path; the body holds only the token.
        string url = MakenConfig.Api.URL + string.Format("/users/{0}/follow", userId);
        FollowRequest req = new FollowRequest();
        RequestPost(url, req, callback, autoRetry: false);
    }

    private class UnfollowRequest : ApiRequest
    {
    }

    public static void UnfollowUser(int userId, Action<EmptyResponse> callback)
    {
        // Mirror of FollowUser on the unfollow path.
        string url = MakenConfig.Api.URL + string.Format("/users/{0}/unfollow", userId);
        UnfollowRequest req = new UnfollowRequest();
        RequestPost(url, req, callback, autoRetry: false);
    }

    private class SearchUserRequest : ApiRequest
    {
        public string name;
    }

    public static void SearchUser(string name, Action<UserList> callback)
    {
        // Search uses POST, so the name travels in the encrypted body rather than in the query.
        string url = MakenConfig.Api.URL + "/users/search";
        SearchUserRequest req = new SearchUserRequest()
        {
            name = name
        };
        RequestPost(url, req, callback, autoRetry: false);
    }

    // ワールド一覧を取得
    public static void GetUserWorlds(Action<UserWorldList> callback)
    {
        // Plain GET of worlds. The continent and area getters below narrow the view by id.
        string url = MakenConfig.Api.URL + "/user_worlds";

        RequestGet(url, callback);
    }

    // 大陸一覧を取得
    public static void GetUserContinents(int worldId, Action<UserContinentList> callback)
    {
        // world_id is added as a decimal number.
        string url = MakenConfig.Api.URL + "/user_continents?world_id=" + worldId.ToString();

        RequestGet(url, callback);
    }

    // 地域一覧を取得
    public static void GetUserAreas(int continentId, Action<UserAreaList> callback)
    {
        // continent_id filters the list; the overload below sends no filter.
        string url = MakenConfig.Api.URL + "/user_areas?continent_id=" + continentId.ToString();

        RequestGet(url, callback);
    }

    // 全ての地域一覧を取得
    public static void GetUserAreas(Action<UserAreaList> callback)
    {
        // Parameterless overload: it sends no continent_id.
        string url = MakenConfig.Api.URL + "/user_areas";

        RequestGet(url, callback);
    }

    // イベント中の時だけ存在する地域一覧を取得
    public static void GetEventUserAreas(Action<UserAreaList> callback)
    {
        string url = MakenConfig.Api.URL + "/user_areas/event";
        // Fixed subset path under user_areas; the multi and battle variants below follow the same
        // form.
        RequestGet(url, callback);
    }

    // マルチ中の時だけ存在する地域一覧を取得
    public static void GetMultiUserAreas(Action<UserAreaList> callback)
    {
        string url = MakenConfig.Api.URL + "/user_areas/multi";
        RequestGet(url, callback);
    }

    // 対戦する地域一覧を取得
    public static void GetBattleUserAreas(Action<UserAreaList> callback)
    {
        string url = MakenConfig.Api.URL + "/user_areas/battle";
        RequestGet(url, callback);
    }

    // イベント条件を満たしたエリアを解放する
    private class OpenEventAreaRequest : ApiRequest
    {
    }

    public static void OpenEventArea(int areaId, Action<OpenEventAreaResult> callback)
    {
        // The area id goes in the path; the empty initializer leaves only the token in the body.
        string url = MakenConfig.Api.URL + string.Format("/areas/{0}/open", areaId);

        OpenEventAreaRequest req = new OpenEventAreaRequest()
        {
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ダンジョンを取得
    public static void GetUserDungeons(int areaId, Action<UserDungeonList> callback)
    {
        // area_id is added as a decimal number.
        string url = MakenConfig.Api.URL + "/user_dungeons?area_id=" + areaId.ToString();

        RequestGet(url, callback);
    }

    // シナリオの既読情報を取得
    public static void GetUserScenarioData(Action<UserScenarioData> callback)
    {
        // Plain GET of scenario read state.
        string url = MakenConfig.Api.URL + "/user_scenarios/data";

        RequestGet(url, callback);
    }

    // メダルショップを取得
    public static void GetMedalShop(Action<MedalShop> callback)
    {
        string url = MakenConfig.Api.URL + "/medal_shop";

        RequestGet(url, callback);
    }

    // メダルショップで商品を購入
    private class BuyMedalShopItemRequest : ApiRequest
    {
    }

    public static void BuyMedalShopItem(int shopItemId, Action<BuyItemResult> callback)
    {
        // The item id goes in the path; the body holds only the token.
        string url = MakenConfig.Api.URL + string.Format("/medal_shop_items/{0}/buy", shopItemId);
        BuyMedalShopItemRequest req = new BuyMedalShopItemRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ログインボーナス
    private class ReceiveLoginBonusRequest : ApiRequest
    {
    }

    public static void ReceiveLoginBonus(Action<ReceiveLoginBonusResult> callback)
    {
        // Single POST with no parameters. The daily, random and campaign bonuses below use
        // separate endpoints.
        string url = MakenConfig.Api.URL + "/login_bonuses/receive";
        ReceiveLoginBonusRequest req = new ReceiveLoginBonusRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 称号
    public static void GetUserTitles(Action<UserTitleList> callback)
    {
        // Plain GET of titles.
        string url = MakenConfig.Api.URL + "/user_titles";

        RequestGet(url, callback);
    }

    private class UpdateTitleRequest : ApiRequest
    {
        public int title_id;
    }

    public static void UpdateTitle(int titleId, Action<MyData> callback)
    {
        // The reply is unpacked as MyData, the same type that GetMyData returns.
        string url = MakenConfig.Api.URL + "/my/title";
        UpdateTitleRequest req = new UpdateTitleRequest()
        {
            title_id = titleId
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    // Hints 表示中の専用ヘルプ
    public static void GetHints(Action<HintList> callback)
    {
        string url = MakenConfig.Api.URL + "/hints";

        // Plain GET of hints.
        RequestGet(url, callback);
    }

    // ワープする
    private class MoveAreaRequest : ApiRequest
    {
    }

    public static void MoveArea(int areaId, Action<MoveAreaResult> callback)
    {
        // The area id goes in the path; the body holds only the token.
        string url = MakenConfig.Api.URL + string.Format("/areas/{0}/move", areaId);
        MoveAreaRequest req = new MoveAreaRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // サービスの稼働状況
    public static void GetServiceStatus(Action<ServiceStatus> callback)
    {
        string url = MakenConfig.Api.URL + "/service_status";

        // Retry stays on but the error screens are off. A reply with error_type is delivered,
        // while non-200 replies and decryption failures are only logged.
        RequestGet(url, callback, showError: false, enableRetry: true, autoRetry: false);
    }

    // グランデュエル突破率を報告する
    private class UpdateLeaderTouchCountRequest : ApiRequest
    {
        public int value;
    }

    public static void UpdateLeaderTouchCount(int value, Action<EmptyResponse> callback)
    {
        // PUT of a single value under /my.
        string url = MakenConfig.Api.URL + "/my/leader_touch_count";
        UpdateLeaderTouchCountRequest req = new UpdateLeaderTouchCountRequest()
        {
            value = value
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    // カロリー応援をしたユーザー達を取得
    public static void GetCheeredUsers(int battleSessionId, Action<CheeredUserList> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/battle_sessions/{0}/cheered_users", battleSessionId);
        // Same silent handling as GetRecentMessages: no error screen and no retry.
        RequestGet(url, callback, showError: false, enableRetry: false, autoRetry: false);
    }

    // ユーザーの情報
    public static void GetUser(int userId, Action<UserDetail> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/users/{0}", userId);
        // Plain GET of one user's details by id.
        RequestGet(url, callback);
    }

    // 縁日に必要なデータ一式
    public static void GetUserInviteSerialData(Action<UserInviteSerialData> callback)
    {
        string url = MakenConfig.Api.URL + "/user_invite_serials/data";
        // Plain GET of invite-serial data.
        RequestGet(url, callback);
    }

    // 使用した縁日一覧
    public static void GetUsedUserInviteSerials(Action<UsedUserInviteSerialList> callback)
    {
        string url = MakenConfig.Api.URL + "/used_user_invite_serials";
        // Plain GET of used invite serials.
        RequestGet(url, callback);
    }

    // ------
    // 部屋機能
    // ------
    //  部屋の区分
    public enum RoomCategory
    {
        /// <summary>
        /// Sent as its integer value in CreateRoom bodies and in room list queries.
        /// </summary>
        Beginner = 1, // 初級
        Senior = 2 // 上級(3回以上切ったユーザーのみ参加可能)
    }

    // 部屋を作る
    private class CreateRoomRequest : ApiRequest
    {
        public int quest_id;
        public int difficulty;
        public bool limited;
        public int user_deck_sequence;
        public int category;
    }

    public static void CreateRoom(int questId, int difficulty, bool limited, int userDeckSequence,
                                  Action<Room> callback)
    {
        // Defaults the category to Beginner.
        CreateRoom(questId, difficulty, limited, userDeckSequence, RoomCategory.Beginner, callback);
    }

    public static void CreateRoom(int questId, int difficulty, bool limited, int userDeckSequence,
                                  RoomCategory category, Action<Room> callback)
    {
        // The whole room setup travels in the body; the category is cast to its integer.
        string url = MakenConfig.Api.URL + "/rooms";
        CreateRoomRequest req = new CreateRoomRequest()
        {
            quest_id = questId,
            difficulty = difficulty,
            limited = limited,
            user_deck_sequence = userDeckSequence,
            category = (int) category
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 部屋一覧を取得
    public static void GetRooms(Action<RoomList> callback)
    {
        // Unfiltered list. The overloads below add category or deck_sequence to the query.
        string url = MakenConfig.Api.URL + "/rooms";

        RequestGet(url, callback);
    }

    public static void GetRooms(RoomCategory category, Action<RoomList> callback)
    {
        // The category is sent as its number, so Senior gives "/rooms?category=2".
        string url = MakenConfig.Api.URL + string.Format("/rooms?category={0}", (int) category);

        RequestGet(url, callback);
    }

    public static void GetLimitedAreaRooms(RoomCategory category, Action<RoomList> callback)
    {
        // Same category query on the limited_area path.
        string url = MakenConfig.Api.URL + string.Format("/rooms/limited_area?category={0}", (int) category);

        RequestGet(url, callback);
    }

    // 部屋の情報を取得
    public static void GetRoom(int roomId, Action<Room> callback)
    {
        // Plain GET of one room by id.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}", roomId);

        RequestGet(url, callback);
    }

    // 部屋に入室する
    private class EnterRoomRequest : ApiRequest
    {
        public int user_deck_sequence;
    }

    public static void EnterRoom(int roomId, Action<Room> callback)
    {
        // This overload always enters with deck sequence 1.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/enter", roomId);
        EnterRoomRequest req = new EnterRoomRequest()
        {
            user_deck_sequence = 1
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 部屋に入室する override 指定のユーザー編成デッキで入室
    public static void EnterRoom(int roomId, int userDeckSequence, Action<Room> callback)
    {
        // Same path as the previous overload, with the caller's deck sequence.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/enter", roomId);
        EnterRoomRequest req = new EnterRoomRequest()
        {
            user_deck_sequence = userDeckSequence
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 部屋から退室する
    private class QuitRoomRequest : ApiRequest
    {
    }

    public static void QuitRoom(int roomId, Action<EmptyResponse> callback)
    {
        // The room id goes in the path; the body holds only the token.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/quit", roomId);
        QuitRoomRequest req = new QuitRoomRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 部屋を検索する
    private class SearchRoomRequest : ApiRequest
    {
        public string number;
    }

    public static void SearchRoom(string number, Action<SearchRoomResult> callback)
    {
        // The room number is sent as a string in the body.
        string url = MakenConfig.Api.URL + "/rooms/search";
        SearchRoomRequest req = new SearchRoomRequest()
        {
            number = number
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ------
    // マルチバトルAPI
    // ------
    // マルチバトル 戦闘開始 バトルセッションを返す
    private class StartMultiBattleRequest : ApiRequest
    {
        public int user_deck_sequence;
    }

    public static void StartMultiBattle(int roomId, int userDeckSequence, Action<BattleSession> callback)
    {
        // The room id goes in the path; the deck sequence goes in the body.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/start_battle", roomId);
        StartMultiBattleRequest req = new StartMultiBattleRequest()
        {
            user_deck_sequence = userDeckSequence
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // マルチバトル 準備完了
    private class ReadyForBattleRequest : ApiRequest
    {
    }

    public static void ReadyForBattle(int roomId, Action<Room_Status> callback)
    {
        // The body holds only the token. The reply is the room status that GetRoomStatus also
        // returns.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/ready", roomId);
        ReadyForBattleRequest req = new ReadyForBattleRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // マルチバトル 準備状態取得
    public static void GetRoomStatus(int roomId, Action<Room_Status> callback)
    {
        // Plain GET of the room status.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/status", roomId);

        RequestGet(url, callback);
    }

    // マルチバトル 状態更新 // 再戦の時
    private class UpdateRoomStatusRequest : ApiRequest
    {
        public string status;
    }

    public static void UpdateRoomStatus(int roomId, string status, Action<Room_Status> callback)
    {
        // Same /rooms/{id}/status path as GetRoomStatus: GET reads it and this PUT writes it.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/status", roomId);
        UpdateRoomStatusRequest req = new UpdateRoomStatusRequest()
        {
            status = status
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    // マルチバトル 状態の武器HP一括更新
    public enum RoomMemberStatus
    {
        /// <summary>
        /// Sent as its integer value in the status field of the damage update.
        /// </summary>
        Normal = 1,
        Pause = 2 // バトル中断中
    }

    public class MultiBattleDamage
    {
        /// <summary>
        /// Damage is a long, matching the long values in FinishBattleRequest.given_damages.
        /// </summary>
        public int quest_wave_enemy_id;
        public long damage;
    }

    private class UpdateMultiBattleDamagesRequest : ApiRequest
    {
        public MultiBattleDamage[] damages; // 配列
        public int status; // enum
        public Room_EnemyRecovery[] enemy_recoveries;
    }

    public static void UpdateMultiBattleDamages(int roomId, MultiBattleDamage[] damages,
                                                Action<Room_DamageList> callback)
    {
        // Defaults the status to Normal.
        UpdateMultiBattleDamages(roomId, damages, RoomMemberStatus.Normal, callback);
    }

    public static void UpdateMultiBattleDamages(int roomId, MultiBattleDamage[] damages, RoomMemberStatus status,
                                                Action<Room_DamageList> callback)
    {
        // When no recoveries are given, an empty array is sent, not null.
        Room_EnemyRecovery[] enemyRecoveries = new Room_EnemyRecovery[] { };
        UpdateMultiBattleDamages(roomId, damages, status, enemyRecoveries, callback);
    }

    public static void UpdateMultiBattleDamages(int roomId, MultiBattleDamage[] damages, RoomMemberStatus status,
                                                Room_EnemyRecovery[] enemyRecoveries, Action<Room_DamageList> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/update_damages", roomId);
        // showError is false, so a reply with error_type reaches the callback, while non-200
        // replies and decryption failures are only logged.
        UpdateMultiBattleDamagesRequest req = new UpdateMultiBattleDamagesRequest()
        {
            damages = damages,
            status = (int) status,

            enemy_recoveries = enemyRecoveries,
        };

        RequestPost(url, req, callback, showError: false, enableRetry: false);// 画面の再描画頻度が多くエラーになることが多いため、送信エラーのリカバリは中止する
    }

    // マルチバトル 状態の武器HP一括取得
    public static void GetMultiBattleDamages(int roomId, Action<Room_DamageList> callback)
    {
        // Polled like the update above, with no error screen and no retry.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/damages", roomId);
        // 画面の再描画頻度が多くエラーになることが多いため、送信エラーのリカバリは中止する
        RequestGet(url, callback, showError: false, enableRetry: false, autoRetry: false);
    }

    // マルチバトルの終了 buttleSessionは存在しない
    private class GetMultiBattleResultRequest : ApiRequest
    {
    }

    // バトルを終了する
    public static void FinishMultiBattle(int roomId, FinishBattleRequest req, Action<BattleResult> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/finish_battle", roomId);
        // Writes room_id into the caller's object and leaves battle_session_id as the caller set
        // it.
        req.room_id = roomId;

        RequestPost(url, req, callback, autoRetry: false);
    }

    // マルチバトル 結果取得
    public static void GetMultiBattleResult(int roomId, Action<BattleResult> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/battle_result", roomId);
        // Results are fetched with POST; the body holds only the token.
        GetMultiBattleResultRequest req = new GetMultiBattleResultRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ユーザーオプションを変更する
    public enum SoundOption
    {
        /// <summary>
        /// Sent as its integer value in push_sound.
        /// </summary>
        Off = 1,
        SoundOnly = 2,
        VoiceOnly = 3,
        All = 4,
    }

    public class UpdateOptionsRequest : ApiRequest
    {
        /// <summary>
        /// Public so callers can fill every option and use the first UpdateOptions overload
        /// directly.
        /// </summary>
        public int bgm_volume;
        public int voice_volume;
        public int se_volume;
        public int ridy_voice_volume;
        public int push_sound;
        public bool enable_gyro;
        public bool hide_world_messages;

        public bool enable_all_push;//全プッシュ通知フラグ
        public bool enable_pvp_push;//PVPプッシュ通知フラグ
        public bool enable_guild_chat_push;//ギルドチャットのプッシュ通知フラグ
        public bool enable_guild_invite_push;//ギルド勧誘のプッシュ通知フラグ
        public bool enable_news_push;//ニュースのプッシュ通知フラグ
        public bool enable_etc_push;//その他プッシュ通知フラグ
        public bool enable_hunt_finish_push;//討伐完了のプッシュ通知フラグ
        public bool enable_repair_finish_push;//修理完了のプッシュ通知フラグ
        public bool enable_mp_recover_push;//MP回復のプッシュ通知フラグ

        public bool show_footprint_messages;//足跡ログ表示
        public bool show_world1_messages;//ワールド1ログ表示
        public bool show_world2_messages;//ワールド2ログ表示
        public bool show_world3_messages;//ワールド3ログ表示
        public bool show_area_messages;//エリアログ表示
        public bool show_guild_messages;//ギルドログ表示
        public bool show_private_messages;//個人ログ表示
    }

    public static void UpdateOptions(UpdateOptionsRequest req, Action<EmptyResponse> callback)
    {
        // Every option overload sends a PUT to this bulk_update path, with no error screen and no
        // retry.
        string url = MakenConfig.Api.URL + "/user_options/bulk_update";

        RequestPut(url, req, callback, autoRetry: false, showError: false, enableRetry: false);
    }

    public static void UpdateOptions(int bgmVolume, int voiceVolume, int seVolume, SoundOption pushSound, bool enableGyro,
                                     bool hideWorldMessages, bool enablePvpPush, bool enableGuildChatPush,
                                     bool enableNewsPush, bool enableEtcPush, Action<EmptyResponse> callback)
    {
        string url = MakenConfig.Api.URL + "/user_options/bulk_update";
        // Fields not set here, such as ridy_voice_volume, enable_all_push and the show_* flags,
        // are sent at their defaults of 0 and false.
        UpdateOptionsRequest req = new UpdateOptionsRequest()
        {
            bgm_volume = bgmVolume,
            voice_volume = voiceVolume,
            se_volume = seVolume,
            push_sound = (int) pushSound,
            enable_gyro = enableGyro,
            hide_world_messages = hideWorldMessages,
            enable_pvp_push = enablePvpPush,
            enable_guild_chat_push = enableGuildChatPush,
            enable_news_push = enableNewsPush,
            enable_etc_push = enableEtcPush,
        };

        RequestPut(url, req, callback, autoRetry: false, showError: false, enableRetry: false);
    }

    // 旧来のオプション用関数
    public static void UpdateOptions(int bgmVolume, int voiceVolume, int seVolume, SoundOption pushSound, bool enableGyro,
                                     bool hideWorldMessages, Action<EmptyResponse> callback)
    {
        string url = MakenConfig.Api.URL + "/user_options/bulk_update";
        // This overload sets only the sound, gyro and world-message fields; every push and
        // visibility flag goes out false.
        UpdateOptionsRequest req = new UpdateOptionsRequest()
        {
            bgm_volume = bgmVolume,
            voice_volume = voiceVolume,
            se_volume = seVolume,
            push_sound = (int)pushSound,
            enable_gyro = enableGyro,
            hide_world_messages = hideWorldMessages,
        };

        RequestPut(url, req, callback, autoRetry: false, showError: false, enableRetry: false);
    }

    // 旧来のオプション用関数
    public static void UpdateOptions(int bgmVolume, int voiceVolume, int seVolume, SoundOption pushSound, bool enableGyro, Action<EmptyResponse> callback)
    {
        // Delegates with hideWorldMessages false.
        UpdateOptions(bgmVolume, voiceVolume, seVolume, pushSound, enableGyro, false, callback);
    }

    // 工房の増設
    private class ConfirmDockOpenRequest : ApiRequest
    {
        public int sequence;
    }

    public class ConfirmDockOpenResponse : ApiResponse
    {
        /// <summary>
        /// Returned by ConfirmDockOpen. This number is what ExecuteDockOpen sends back.
        /// </summary>
        public int transaction_id;
    }

    public static void ConfirmDockOpen(int sequence, Action<ConfirmDockOpenResponse> callback)
    {
        // First half of the dock-open pair; the slot sequence is chosen here.
        string url = MakenConfig.Api.URL + "/dock_open/confirm";
        ConfirmDockOpenRequest req = new ConfirmDockOpenRequest()
        {
            sequence = sequence
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ダイヤを消費して工房を増設する
    private class DockOpenRequest : ApiRequest
    {
        public int transaction_id;
    }

    public static void ExecuteDockOpen(int transactionId, Action<DockOpenResult> callback)
    {
        // Second half: only the transaction id is sent, because the slot was fixed at
        // confirmation.
        string url = MakenConfig.Api.URL + "/dock_open/execute";
        DockOpenRequest req = new DockOpenRequest()
        {
            transaction_id = transactionId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 消耗品・課金パック・秘密売り場で取り扱うパックの情報を取得
    public enum ShopId
    {
        /// <summary>
        /// Sent as its integer value in the shop_id query.
        /// </summary>
        Item = 1,
        Medal = 2,
        Secret = 3
    }

    public static void GetUserShopItemSets(Action<UserShopItemSetList> callback)
    {
        // This overload sends no shop_id; the next one filters by shop.
        string url = MakenConfig.Api.URL + "/user_shop_item_sets";

        RequestGet(url, callback);
    }

    public static void GetUserShopItemSets(ShopId shopId, Action<UserShopItemSetList> callback)
    {
        // The shop id is sent as its number, so Secret gives "?shop_id=3".
        string url = MakenConfig.Api.URL + string.Format("/user_shop_item_sets?shop_id={0}", (int) shopId);

        RequestGet(url, callback);
    }

    // ショップでの購入
    private class ConfirmBuyShopItemSetRequest : ApiRequest
    {
        public int quantity;
    }

    public class ConfirmBuyShopItemSetResponse : ApiResponse
    {
        /// <summary>
        /// Returned by ConfirmBuyShopItemSet. This number is what ExecuteBuyShopItemSet sends back.
        /// </summary>
        public int transaction_id;
    }

    public static void ConfirmBuyShopItemSet(int shopItemSetId, int quantity,
                                             Action<ConfirmBuyShopItemSetResponse> callback)
    {
        // The quantity is fixed at the confirm step; the execute call sends only the transaction
        // id.
        string url = MakenConfig.Api.URL + string.Format("/shop_item_sets/{0}/confirm", shopItemSetId);
        ConfirmBuyShopItemSetRequest req = new ConfirmBuyShopItemSetRequest()
        {
            quantity = quantity
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    private class ExecuteBuyShopItemSetRequest : ApiRequest
    {
        public int transaction_id;
    }

    public static void ExecuteBuyShopItemSet(int shopItemSetId, int transactionId, Action<BuyResult> callback)
    {
        // Same shop item set in the path as the confirm call, with its transaction id in the body.
        string url = MakenConfig.Api.URL + string.Format("/shop_item_sets/{0}/execute", shopItemSetId);
        var req = new ExecuteBuyShopItemSetRequest()
        {
            transaction_id = transactionId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 旧バージョンのセットアイテム購入用(WeaponFactory系でのみで使用中)
    private class BuyShopItemSetRequest : ApiRequest
    {
        public int quantity;
    }

    public static void BuyShopItemSet(int shopItemSetId, int quantity, Action<BuyResult> callback)
    {
        // Single-step purchase on the buy path, taking the quantity directly.
        string url = MakenConfig.Api.URL + string.Format("/shop_item_sets/{0}/buy", shopItemSetId);
        BuyShopItemSetRequest req = new BuyShopItemSetRequest()
        {
            quantity = quantity
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 期限付きアイテム回収ミッション
    public static void GetUserMiniMissions(Action<UserMiniMissionList> callback)
    {
        // Plain GET of mini missions.
        string url = MakenConfig.Api.URL + "/user_mini_missions";
        RequestGet(url, callback);
    }

    private class ReceiveMiniMissionRewardRequest : ApiRequest
    {
    }

    public static void ReceiveMiniMissionReward(int userMiniMissionId, Action<ReceiveMiniMissionRewardResult> callback)
    {
        // The user mission id goes in the path; the body holds only the token.
        string url = MakenConfig.Api.URL + string.Format("/user_mini_missions/{0}/receive_reward", userMiniMissionId);
        ReceiveMiniMissionRewardRequest req = new ReceiveMiniMissionRewardRequest();
        RequestPost(url, req, callback, autoRetry: false);
    }

    // ミニゲームのスコア保存
    private class UpdateMiniGameScoreRequest : ApiRequest
    {
        public int score;
    }

    public static void UpdateMiniGameScore(int score, Action<MiniGameResult> callback)
    {
        // The score travels in the body.
        string url = MakenConfig.Api.URL + "/mini_game/update_score";

        UpdateMiniGameScoreRequest req = new UpdateMiniGameScoreRequest()
        {
            score = score
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // プッシュ通知 デバイストークの更新
    public enum Platform
    {
        /// <summary>
        /// Its Android value is the fixed platformCode. UpdatePushToken sends whichever member the
        /// caller passes, as an integer.
        /// </summary>
        Ios = 1,
        Android = 2,
        Rakuten = 3,
    }

    private class UpdatePushTokenRequest : ApiRequest
    {
        public int platform;
        public string token;
    }

    public static void UpdatePushToken(Platform platform, string token, Action<EmptyResponse> callback)
    {
        // PUT under /my with the platform number and the token.
        string url = MakenConfig.Api.URL + "/my/push_token";

        UpdatePushTokenRequest req = new UpdatePushTokenRequest()
        {
            platform = (int) platform,
            token = token
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    // バージョン番号の確認
    private class CheckVersionRequest : ApiRequest
    {
        public int platform;
        public string version;
    }

    public static void CheckVersion(string version, Action<VersionCheckResult> callback)
    {
        // Uses the plain path, so the request is sent without depending on cipherKey. An encrypted
        // reply would still need a key to be read.
        string url = MakenConfig.Api.URL + "/client_versions/check";
        CheckVersionRequest req = new CheckVersionRequest()
        {
            platform = platformCode,
            version = version
        };

        RequestPlainPost(url, req, callback);
    }

    // アカウント情報を取得
    public static void GetMyAccount(Action<MyAccount> callback)
    {
        // Plain GET of account information.
        string url = MakenConfig.Api.URL + "/my/account";
        RequestGet(url, callback);
    }

    // ヒントを取得する
    public static void GetTips(Action<TipList> callback)
    {
        // Plain GET of tips.
        string url = MakenConfig.Api.URL + "/tips";
        RequestGet(url, callback);
    }

    // 初期武器を選択
    private class ChooseWeaponRequest : ApiRequest
    {
        public int number;
    }

    public static void ChooseFirstWeapon(int number, Action<EmptyResponse> callback)
    {
        // The chosen number travels in the body.
        string url = MakenConfig.Api.URL + "/tutorial/choose_weapon";
        ChooseWeaponRequest req = new ChooseWeaponRequest()
        {
            number = number
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // UserAccountの変更
    private class UpdateUserAccountRequest : ApiRequest
    {
    }

    public static void UpdateUserAccount(Action<UserAccount> callback)
    {
        // PUT with only the token in the body; the reply is unpacked as UserAccount.
        string url = MakenConfig.Api.URL + "/user_account";
        UpdateUserAccountRequest req = new UpdateUserAccountRequest();
        RequestPut(url, req, callback, autoRetry: false);
    }

    // 引継ぎ
    private class TakeoverRequest : ApiRequest
    {
        public string user_code;
        public string password;
    }

    public static void Takeover(string userCode, string password, Action<TakeoverResult> callback)
    {
        // Code and password travel in the encrypted body, not in the URL.
        string url = MakenConfig.Api.URL + "/takeovers";
        TakeoverRequest req = new TakeoverRequest()
        {
            user_code = userCode,
            password = password
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // トピックWebビューのリンクURL取得
    public static void GetTopicUrl(int topicId, Action<Url> callback)
    {
        string url = MakenConfig.Api.URL + "/urls/topic";
        // An id of 0 means no id: the query is left out and the bare /urls/topic path is
        // requested.
        if (topicId != 0)
        {
            url += "?id=" + topicId.ToString();
        }
        RequestGet(url, callback);
    }

    public static void GetHelpUrl(Action<Url> callback)
    {
        string url = MakenConfig.Api.URL + "/urls/help";
        // Plain GET of the help URL.
        RequestGet(url, callback);
    }

    // マスターデータの取得
    public static void GetMasterData(Action<MasterDataSet> callback)
    {
        string url = MakenConfig.Api.URL + "/master_data";
        // Positional arguments: error screens on, retry on, autoRetry off, and a timeout of 10,
        // twice the default of 5.
        RequestGet(url, callback, true, true, false, 10);
    }

    // 武器画面画像購入
    private class BuyPictureRequest : ApiRequest
    {
        public int evolve_count;
    }

    public static void BuyUserWeaponPicture(int userWeaponId, int evolveCount, Action<BuyPictureResult>  callback)
    {
        // The user weapon id goes in the path and evolve_count in the body. autoRetry is left at
        // its default, which is false.
        string url = MakenConfig.Api.URL + string.Format("/user_weapons/{0}/buy_picture", userWeaponId);
        BuyPictureRequest req = new BuyPictureRequest()
        {
            evolve_count = evolveCount
        };

        RequestPost(url, req, callback);
    }


    // -----------
    // ギルド機能API
    // -----------

    public enum GuildJoinType
    {
        /// <summary>
        /// The number is sent in guild search and create bodies. All, value 0, is what the
        /// parameterless SearchGuild sends.
        /// </summary>
        All = 0,
        Auto = 1,
        Manual = 2
    }

    public enum GuildPlanType
    {
        /// <summary>
        /// Its only member is 0. It is cast to an integer for WaitForGuildInvite.
        /// </summary>
        All = 0
    }


    private class CreateGuildRequest : ApiRequest
    {
        public string name;
        public string description;
        public int plan_type;
        public int join_type;
    }

    public static void CreateGuild(Action<GuildCreateResult> callback)
    {
        string url = MakenConfig.Api.URL + "/guilds";
        // Parameterless overload: it sends null name and description and zero plan and join types.
        CreateGuildRequest req = new CreateGuildRequest();

        RequestPost(url, req, callback);
    }

    public static void CreateGuild(string name, string description, int planType, int joinType, Action<GuildCreateResult> callback)
    {
        string url = MakenConfig.Api.URL + "/guilds";
        // Field-by-field create. Like the other guild calls, it leaves autoRetry at its default,
        // false.
        CreateGuildRequest req = new CreateGuildRequest() { name = name, description = description, plan_type = planType, join_type = joinType};

        RequestPost(url, req, callback);
    }

    // ギルドに入る
    private class JoinGuildRequest : ApiRequest
    {
    }

    public static void JoinGuild(int guildId, Action<GuildJoinResult> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/join", guildId);
        JoinGuildRequest req = new JoinGuildRequest();

        RequestPost(url, req, callback);
    }

    // ギルドから抜ける
    private class LeaveGuildRequest : ApiRequest
    {
    }

    public static void LeaveGuild(int guildId, Action<GuildResult> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/leave", guildId);
        LeaveGuildRequest req = new LeaveGuildRequest();

        RequestPost(url, req, callback);
    }

    // ギルド詳細
    public static void GetGuild(int guildId, Action<GuildDetail> callback)
    {
        // Plain GET of one guild by id.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}", guildId); ;

        RequestGet(url, callback);
    }

    // ギルド設定変更
    private class UpdateGuildRequest : ApiRequest
    {
        public string name;
        public string description;
        public int plan_type;
        public int join_type;
    }

    public static void UpdateGuild(int guildId, ApiRequest req, Action<GuildUpdateResult> callback)
    {
        // Accepts any ApiRequest. The field-specific overloads below each send a one-field
        // subclass to this same PUT.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}", guildId);
        RequestPut(url, req, callback);
    }

    public static void UpdateGuild(int guildId, string name, string description, int planType, int joinType, Action<GuildUpdateResult> callback)
    {
        // Sends all four settings at once.
        UpdateGuildRequest req = new UpdateGuildRequest() { name = name, description = description, plan_type = planType, join_type = joinType };
        UpdateGuild(guildId, req, callback);
    }

    private class UpdateGuildNameRequest : ApiRequest
    {
        public string name;
    }

    // ギルド名前変更
    public static void UpdateGuildName(int guildId, string name, Action<GuildUpdateResult> callback)
    {
        // Sends only the name.
        UpdateGuildNameRequest req = new UpdateGuildNameRequest() { name = name };
        UpdateGuild(guildId, req, callback);
    }

    private class UpdateGuildDescriptionRequest : ApiRequest
    {
        public string description;
    }

    // ギルド説明文変更
    public static void UpdateGuildDescription(int guildId, string description, Action<GuildUpdateResult> callback)
    {
        // Sends only the description.
        UpdateGuildDescriptionRequest req = new UpdateGuildDescriptionRequest() { description = description };
        UpdateGuild(guildId, req, callback);
    }

    private class UpdateGuildPlanTypeRequest : ApiRequest
    {
        public int plan_type;
    }

    // ギルド活動頻度変更
    public static void UpdateGuildPlanType(int guildId, int planType, Action<GuildUpdateResult> callback)
    {
        // Sends only the plan type.
        UpdateGuildPlanTypeRequest req = new UpdateGuildPlanTypeRequest() { plan_type = planType };
        UpdateGuild(guildId, req, callback);
    }

    private class UpdateGuildJoinTypeRequest : ApiRequest
    {
        public int join_type;
    }

    // ギルド入会条件変更
    public static void UpdateGuildJoinType(int guildId, int joinType, Action<GuildUpdateResult> callback)
    {
        // Sends only the join type.
        UpdateGuildJoinTypeRequest req = new UpdateGuildJoinTypeRequest() { join_type = joinType };
        UpdateGuild(guildId, req, callback);
    }

    // 自分の所属ギルド
    public static void GetMyGuild(Action<MyGuild> callback)
    {
        // Plain GET of the caller's own guild.
        string url = MakenConfig.Api.URL + "/my/guild";

        RequestGet(url, callback);
    }

    // ギルドの掲示板
    public static void GetGuildMessages(int guildId, Action<MessageList> callback)
    {
        // The guild id goes in the path; the same path also accepts posts.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_messages", guildId);

        RequestGet(url, callback);
    }

    // ギルドの掲示板に書込む
    private class PostGuildMessageRequest : ApiRequest
    {
        public string body;
        public bool room_invite;
    }

    public static void PostGuildMessage(int guildId, string messageBody, Action<PostMessageResult> callback)
    {
        // room_invite stays false in this overload.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_messages", guildId);
        PostGuildMessageRequest req = new PostGuildMessageRequest()
        {
            body = messageBody,
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void PostGuildMessage(int guildId, string messageBody, bool roomInvite, Action<PostMessageResult> callback)
    {
        // Same path as the previous overload, with the room_invite flag set by the caller.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_messages", guildId);
        PostGuildMessageRequest req = new PostGuildMessageRequest()
        {
            body = messageBody,
            room_invite = roomInvite,
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ギルドの検索
    private class SearchGuildRequest : ApiRequest
    {
        public string name;
        public int plan_type;
        public int join_type;
    }

    public static void SearchGuild(string name, int planType, int joinType, Action<GuildSearchResult> callback)
    {
        // Filters travel in the POST body, not in the query.
        string url = MakenConfig.Api.URL + "/guilds/search";
        SearchGuildRequest req = new SearchGuildRequest()
        {
            name = name,
            plan_type = planType,
            join_type = joinType,
        };

        RequestPost(url, req, callback);
    }

    public static void SearchGuild(string name, int planType, GuildJoinType joinType, Action<GuildSearchResult> callback)
    {
        // Casts the enum to its integer and delegates.
        SearchGuild(name, planType, (int)joinType, callback);
    }

    public static void SearchGuild(Action<GuildSearchResult> callback)
    {
        // Unfiltered search: null name, plan 0 and join type All.
        SearchGuild(null, 0, GuildJoinType.All, callback);
    }

    // 条件に合致したギルドの検索
    private class RecommendGuildRequest : ApiRequest
    {
    }

    public static void GetRecommendGuilds(Action<GuildSearchResult> callback)
    {
        // The body holds only the token; the filtering is done on the server.
        string url = MakenConfig.Api.URL + "/guilds/recommend";
        RecommendGuildRequest req = new RecommendGuildRequest();

        RequestPost(url, req, callback);
    }

    // ギルドメンバーの一覧取得
    public static void GetGuildUsers(int guildId, Action<GuildUserList> callback)
    {
        // Plain GET of the guild's members.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_users", guildId);

        RequestGet(url, callback);
    }

    // ギルドの権限変更
    private class UpdateGuildUserRoleRequest : ApiRequest
    {
        public int user_id;
        public int role;
    }

    public static void UpdateGuildUserRole(int guildId, int userId, int role, Action<GuildUpdateRoleResult> callback)
    {
        // The guild goes in the path; the user and the new role go in the body.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_users/update_role", guildId);
        UpdateGuildUserRoleRequest req = new UpdateGuildUserRoleRequest() { user_id = userId, role = role };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ギルド招待確認
    private class WaitForGuildInviteRequest : ApiRequest
    {
        public int plan_type;
    }

    public static void WaitForGuildInvite(GuildPlanType planType, Action<GuildWaitForInviteResult> callback)
    {
        // Same path as GetGuildInviteWaitingUsers: POST sends plan_type, GET reads the list.
        string url = MakenConfig.Api.URL + "/guild_invite_waiting_users";
        WaitForGuildInviteRequest req = new WaitForGuildInviteRequest()
        {
            plan_type = (int) planType
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ギルド招待リスト
    public static void GetGuildInviteWaitingUsers(Action<GuildInviteWaitingUserList> callback)
    {
        string url = MakenConfig.Api.URL + "/guild_invite_waiting_users";

        RequestGet(url, callback);
    }

    // ギルド招待の確認
    public static void GetGuildInvites(Action<GuildInviteList> callback)
    {
        // Plain GET of received guild invites.
        string url = MakenConfig.Api.URL + "/guild_invites";

        RequestGet(url, callback);
    }

    // ギルド招待の承認
    private class AcceptGuildInviteRequest : ApiRequest
    {
        public int guild_id;
    }

    public static void AcceptGuildInvite(int guildId, Action<GuildResult> callback)
    {
        // Fixed path: the guild is named by guild_id in the body.
        string url = MakenConfig.Api.URL + "/guild_invites/accept";
        AcceptGuildInviteRequest req = new AcceptGuildInviteRequest() { guild_id = guildId };

        RequestPost(url, req, callback);
    }

    // ギルド参加招待の送信
    private class SendGuildInviteRequest : ApiRequest
    {
        public int user_id;
    }

    public static void SendGuildInvite(int guildId, int userId, Action<GuildResult> callback)
    {
        // The guild goes in the path; the invited user goes in the body.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_invites", guildId);
        SendGuildInviteRequest req = new SendGuildInviteRequest() { user_id = userId };

        RequestPost(url, req, callback);
    }

    // ギルド参加申請リスト
    public static void GetGuildJoinRequests(int guildId, Action<GuildJoinRequestList> callback)
    {
        // Plain GET of join requests for the guild.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_join_requests", guildId);

        RequestGet(url, callback);
    }

    // ギルドの参加申請承認
    private class AcceptGuildJoinRequestRequest : ApiRequest
    {
        public int user_id;
    }

    public static void AcceptGuildJoinRequest(int guildId, int userId, Action<GuildResult> callback)
    {
        // The guild goes in the path; the accepted user goes in the body.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_join_requests/accept", guildId);
        AcceptGuildJoinRequestRequest req = new AcceptGuildJoinRequestRequest() { user_id = userId };

        RequestPost(url, req, callback);
    }

    // ギルド貸出武器一覧
    public static void GetGuildLendingUserWeapons(Action<GuildLendingUserWeaponList> callback)
    {
        // GET lists lending weapons. CreateGuildLendingUserWeapon posts to this same path.
        string url = MakenConfig.Api.URL + "/guild_lending_user_weapons";

        RequestGet(url, callback);
    }

    // ギルド武器の貸出
    private class CreateGuildLendingUserWeaponRequest : ApiRequest
    {
        public int user_weapon_id;
    }

    public static void CreateGuildLendingUserWeapon(int userWeaponId, Action<GuildResult> callback)
    {
        // Same path as GetGuildLendingUserWeapons: GET reads, POST adds the weapon named in the
        // body.
        string url = MakenConfig.Api.URL + "/guild_lending_user_weapons";
        CreateGuildLendingUserWeaponRequest req = new CreateGuildLendingUserWeaponRequest() { user_weapon_id = userWeaponId };

        RequestPost(url, req, callback);
    }

    // ギルド武器の貸出を取り消す
    private class CancelGuildLendingUserWeaponRequest : ApiRequest
    {
        public int user_weapon_id;
    }

    public static void CancelGuildLendingUserWeapon(int userWeaponId, Action<GuildResult> callback)
    {
        // Cancels by the weapon id in the body, on the cancel sub-path.
        string url = MakenConfig.Api.URL + "/guild_lending_user_weapons/cancel";
        CancelGuildLendingUserWeaponRequest req = new CancelGuildLendingUserWeaponRequest() { user_weapon_id = userWeaponId };

        RequestPost(url, req, callback);
    }

    // ギルド - 借りている武器一覧
    public static void GetGuildBorrowingUserWeapons(int guildId, Action<GuildLendingUserWeaponList> callback)
    {
        // Guild-scoped path, unlike the caller's own lending list above.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_lending_user_weapons", guildId);

        RequestGet(url, callback);
    }

    // ギルド - 防衛隊武器一覧
    public static void GetGuildDefenseUserWeapons(int guildId, Action<GuildLendingUserWeaponList> callback)
    {
        // Defense sub-path of the guild's lending list.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_lending_user_weapons/defense", guildId);

        RequestGet(url, callback);
    }

    // ギルド - 防衛隊武器選択
    private class SelectGuildDefenseUserWeaponRequest : ApiRequest
    {
        public int user_weapon_id;
        public int position;
    }

    public static void SelectGuildDefenseUserWeapon(int guildId, int position, int userWeaponId, Action<GuildResult> callback)
    {
        // Both the slot position and the weapon go in the body.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_lending_user_weapons/select_defense", guildId);
        SelectGuildDefenseUserWeaponRequest req = new SelectGuildDefenseUserWeaponRequest()
        {
            position = position,
            user_weapon_id = userWeaponId
        };

        RequestPost(url, req, callback);
    }

    // ギルド - 防衛隊武器取消
    private class RemoveGuildDefenseUserWeaponRequest : ApiRequest
    {
        public int position;
    }

    public static void RemoveGuildDefenseUserWeapons(int guildId, int position, Action<GuildResult> callback)
    {
        // Only the slot position is needed to clear it.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_lending_user_weapons/cancel_defense", guildId);
        RemoveGuildDefenseUserWeaponRequest req = new RemoveGuildDefenseUserWeaponRequest()
        {
            position = position
        };

        RequestPost(url, req, callback);
    }

    // ギルド会計のプラチナ投資
    private class InvestPlatinumRequest : ApiRequest
    {
        public int emblem_id;
        public int platinum_amount;
    }

    public static void InvestPlatinum(int guildId, int emblemId, int platinumAmount, Action<GuildInvestResult> callback)
    {
        // The guild goes in the path; the emblem and the amount go in the body.
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/guild_emblems/invest", guildId);
        InvestPlatinumRequest req = new InvestPlatinumRequest() { emblem_id = emblemId, platinum_amount = platinumAmount };

        RequestPost(url, req, callback);
    }

    // ------
    // PvP機能
    // ------

    // 決戦日程一覧
    public static void GetAdventSchedules(Action<AdventScheduleList> callback)
    {
        // Plain GET of schedules. The event and multi variants below use sub-paths.
        string url = MakenConfig.Api.URL + "/advent_schedules";
        RequestGet(url, callback);
    }

    // イベント決戦日程一覧
    public static void GetEventAdventSchedules(Action<AdventScheduleList> callback)
    {
        string url = MakenConfig.Api.URL + "/advent_schedules/event";
        RequestGet(url, callback);
    }

    // マルチバトル決戦日程一覧
    public static void GetMultiAdventSchedules(Action<AdventScheduleList> callback)
    {
        string url = MakenConfig.Api.URL + "/advent_schedules/multi";
        RequestGet(url, callback);
    }

    // ランキング
    public static void GetRanking(Action<Ranking> callback)
    {
        // Plain GET of world rankings. GetAreaRanking narrows by area_id.
        string url = MakenConfig.Api.URL + "/rankings/world";
        RequestGet(url, callback);
    }

    public static void GetAreaRanking(int areaId, Action<Ranking> callback)
    {
        // area_id is added as a decimal number in the query.
        string url = MakenConfig.Api.URL + string.Format("/rankings/area?area_id={0}", areaId);
        RequestGet(url, callback);
    }

    // PvPのランキング報酬
    public static void GetPvpRankingRewards(Action<PvpRankingRewardList> callback)
    {
        // Plain GET of ranking rewards.
        string url = MakenConfig.Api.URL + "/pvp_ranking_rewards";
        RequestGet(url, callback);
    }

    // 防衛プラン一覧
    public static void GetDefensePlans(Action<DefensePlanList> callback)
    {
        // Plain GET of defense plans. UpdateDefensePlan picks one of them by id.
        string url = MakenConfig.Api.URL + "/defense_plans";
        RequestGet(url, callback);
    }

    // 防衛プラン設定
    private class UpdateDefensePlanRequest : ApiRequest
    {
        public int defense_plan_id;
    }

    public static void UpdateDefensePlan(int defensePlanId, Action<EmptyResponse> callback)
    {
        // PUT under /my with the chosen plan id.
        string url = MakenConfig.Api.URL + "/my/defense_plan";
        UpdateDefensePlanRequest req = new UpdateDefensePlanRequest()
        {
            defense_plan_id = defensePlanId
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    // 選手内容
    public static void GetChampions(Action<ChampionList> callback)
    {
        // Plain GET of champions.
        string url = MakenConfig.Api.URL + "/champions";
        RequestGet(url, callback);
    }


    // バトル開始
    private class StartPvpBattleRequest : ApiRequest
    {
        public int user_id;
        public int user_deck_sequence;
        public bool random_matching;
        /// <summary>
        /// Only the four-argument overload that takes itemIds fills this field; the others leave it
        /// null.
        /// </summary>
        public int[] item_ids;
    }

    public static void StartPvpBattle(int userId, int userDeckSequence, bool randomMatching, Action<BattleSession> callback)
    {
        string url = MakenConfig.Api.URL + "/pvp/start_battle";
        // item_ids stays null in this overload.
        StartPvpBattleRequest req = new StartPvpBattleRequest()
        {
            user_id = userId,
            user_deck_sequence = userDeckSequence,
            random_matching = randomMatching
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    /// <summary>
    /// Leaves random_matching false and item_ids null.
    /// </summary>
    [Obsolete("randomMatching required")]
    public static void StartPvpBattle(int userId, int userDeckSequence, Action<BattleSession> callback)
    {
        string url = MakenConfig.Api.URL + "/pvp/start_battle";
        StartPvpBattleRequest req = new StartPvpBattleRequest()
        {
            user_id = userId,
            user_deck_sequence = userDeckSequence
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // バトル終了
    public static void FinishPvpBattle(FinishBattleRequest req, Action<BattleResult> callback)
    {
        string url = MakenConfig.Api.URL + "/pvp/finish_battle";
        // Posts the request as given. Unlike FinishBattle and FinishMultiBattle, it writes neither
        // battle_session_id nor room_id.
        RequestPost(url, req, callback, autoRetry: false);
    }

    // 自分の順位
    public static void GetMyRanking(Action<MyRanking> callback)
    {
        // Plain GET of the caller's rank.
        string url = MakenConfig.Api.URL + "/pvp/my_rank";
        RequestGet(url, callback);
    }

    // 対戦相手確定
    private class ConfirmBattleTargetRequest : ApiRequest
    {
        public int user_id;
    }

    public static void ConfirmBattleTarget(int userId, Action<PvpTargetUser> callback)
    {
        // Names the opponent by user_id in the body.
        string url = MakenConfig.Api.URL + "/pvp/confirm_target";
        ConfirmBattleTargetRequest req = new ConfirmBattleTargetRequest()
        {
            user_id = userId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 相手候補ラッキーで決戦相手確定
    private class PickUpBattleTargetRequest : ApiRequest
    {
    }

    public static void PickUpBattleTarget(Action<PvpTargetUser> callback)
    {
        // Same path as ConfirmBattleTarget, but this body names no user.
        string url = MakenConfig.Api.URL + "/pvp/confirm_target";
        PickUpBattleTargetRequest req = new PickUpBattleTargetRequest();
        RequestPost(url, req, callback, autoRetry: false);
    }

    // PvPのエリアだけ取得できる
    public static void GetBattleAreas(Action<AreaList> callback)
    {
        // Plain GET of PvP areas.
        string url = MakenConfig.Api.URL + "/areas/battle";
        RequestGet(url, callback);
    }

    // シナリオの既読状態を書き込む
    private class ReadScenarioRequest : ApiRequest
    {
        public string sheet_name;
    }

    public static void ReadScenario(string sheetName, Action<EmptyResponse> callback)
    {
        // Marks a scenario read by its sheet name. The overload below posts to the same path by
        // numeric id and returns a different reply type.
        string url = MakenConfig.Api.URL + "/user_scenarios/read";
        ReadScenarioRequest req = new ReadScenarioRequest() { sheet_name = sheetName };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ページ形式シナリオ(Story)の既読を書き込み、報酬を受け取る
    private class ReadScenarioByIdRequest : ApiRequest
    {
        public int scenario_id;
    }

    public static void ReadScenario(int scenarioId, Action<ReadScenarioResult> callback)
    {
        // Same path as the sheet-name overload; the reply is unpacked as ReadScenarioResult.
        string url = MakenConfig.Api.URL + "/user_scenarios/read";
        ReadScenarioByIdRequest req = new ReadScenarioByIdRequest() { scenario_id = scenarioId };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // URLスキーマ
    private class SendLaunchParamsRequest : ApiRequest
    {

        public string parameters;
    }

    public static void SendLaunchParams(string parameters, Action<EmptyResponse> callback)
    {
        string url = MakenConfig.Api.URL + "/send/launch_params";

        // The parameter string is sent as given in the body.
        SendLaunchParamsRequest req = new SendLaunchParamsRequest() { parameters = parameters };
        RequestPost(url, req, callback, autoRetry: false);
    }

    // リーダーユニットの設定
    private class UpdateLeaderUserWeaponRequest : ApiRequest
    {
        public int user_weapon_id;
    }

    public static void UpdateLeaderUserWeapon(int userWeaponId, Action<EmptyResponse> callback)
    {
        // PUT under /my with the chosen weapon id. autoRetry is left at its default, false.
        string url = MakenConfig.Api.URL + "/my/leader_user_weapon";
        UpdateLeaderUserWeaponRequest req = new UpdateLeaderUserWeaponRequest()
        {
            user_weapon_id = userWeaponId
        };

        RequestPut(url, req, callback);
    }

    // デイリーログインボーナス
    private class ReceiveDailyLoginBonusRequest : ApiRequest
    {
    }

    public static void ReceiveDailyLoginBonus(Action<DailyLoginBonusGroupList> callback)
    {
        // Single POST with only the token.
        string url = MakenConfig.Api.URL + "/daily_login_bonus_groups/receive";
        ReceiveDailyLoginBonusRequest req = new ReceiveDailyLoginBonusRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // アカウント(パスワード)の登録状況
    public static void GetUserAccountStatus(Action<UserAccountStatus> callback)
    {
        // Plain GET of the account status.
        string url = MakenConfig.Api.URL + "/user_account/status";

        RequestGet(url, callback);
    }

    // メンテナンス中のサービス稼働状況 (端末ごと)
    public static void CheckServiceStatus(string uuid, Action<ServiceStatus> callback)
    {
        // A null uuid becomes empty, and EscapeDataString percent-encodes reserved characters, so
        // "a b" becomes "a%20b". Errors are handled silently, as in GetRecentMessages.
        string url = MakenConfig.Api.URL + "/service_status?uuid=" + Uri.EscapeDataString(uuid ?? string.Empty);

        RequestGet(url, callback, showError: false, enableRetry: false, autoRetry: false);
    }

    // バナー一覧
    public static void GetBanners(Action<BannerList> callback)
    {
        string url = MakenConfig.Api.URL + "/banners";

        // Plain GET of banners.
        RequestGet(url, callback);
    }

    // お知らせ一覧
    public static void GetInformation(Action<InformationList> callback)
    {
        string url = MakenConfig.Api.URL + "/information";

        // Plain GET of information.
        RequestGet(url, callback);
    }

    // ログインボーナスキャンペーンの一括受け取り
    private class BulkReceiveLoginBonusCampaignRequest : ApiRequest
    {
        public int[] login_bonus_campaign_ids;
    }

    public static void BulkReceiveLoginBonusCampaign(int[] ids, Action<BulkReceiveLoginBonusCampaignResult> callback)
    {
        // All campaign ids go in one request.
        string url = MakenConfig.Api.URL + "/login_bonus_campaigns/bulk_receive";
        BulkReceiveLoginBonusCampaignRequest req = new BulkReceiveLoginBonusCampaignRequest()
        {
            login_bonus_campaign_ids = ids
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // ランダムログインボーナスの受け取り
    private class ReceiveRandomLoginBonusRequest : ApiRequest
    {
    }

    public static void ReceiveRandomLoginBonus(Action<ReceiveRandomLoginBonusResult> callback)
    {
        // Single POST with only the token.
        string url = MakenConfig.Api.URL + "/random_login_bonuses/receive";
        ReceiveRandomLoginBonusRequest req = new ReceiveRandomLoginBonusRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 課金確認 (トランザクションIDを受け取る)
    public class PaymentConfirmResponse : ApiResponse
    {
        /// <summary>
        /// Shared reply of ConfirmBuyShopItem and ConfirmUnlockDeckPattern. Its transaction_id is
        /// what the matching Execute call sends back through PaymentExecuteRequest.
        /// </summary>
        public int transaction_id;
    }

    private class PaymentExecuteRequest : ApiRequest
    {
        /// <summary>
        /// Shared body of ExecuteBuyShopItem and ExecuteUnlockDeckPattern.
        /// </summary>
        public int transaction_id;
    }

    // ショップ一覧
    public static void GetShops(Action<ShopList> callback)
    {
        // Plain GET of shops.
        string url = MakenConfig.Api.URL + "/shops";

        RequestGet(url, callback);
    }

    // アイテムショップ
    public static void GetShopItems(Action<ShopItemList> callback)
    {
        string url = MakenConfig.Api.URL + "/shop_items";

        // Plain GET of shop items.
        RequestGet(url, callback);
    }

    private class ConfirmBuyShopItemRequest : ApiRequest
    {
    }

    public static void ConfirmBuyShopItem(int shopItemId, Action<PaymentConfirmResponse> callback)
    {
        // First half of the item purchase pair; the body holds only the token.
        string url = MakenConfig.Api.URL + string.Format("/shop_items/{0}/confirm", shopItemId);
        ConfirmBuyShopItemRequest req = new ConfirmBuyShopItemRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void ExecuteBuyShopItem(int shopItemId, int transactionId, Action<BuyShopItemResult> callback)
    {
        // Second half: same item in the path, with the confirmed transaction id in the body.
        string url = MakenConfig.Api.URL + string.Format("/shop_items/{0}/execute", shopItemId);
        PaymentExecuteRequest req = new PaymentExecuteRequest()
        {
            transaction_id = transactionId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // スロットマシーン
    public static void GetSlotMachines(Action<SlotMachineList> callback)
    {
        string url = MakenConfig.Api.URL + "/slot_machines";

        // Plain GET of slot machines.
        RequestGet(url, callback);
    }

    private class DrawSlotMachineRequest : ApiRequest
    {
        public int draw_count;
    }

    public static void DrawSlotMachine(int slotMachineId, int count, Action<SlotMachineResult> callback)
    {
        // The machine id goes in the path and the draw count in the body.
        string url = MakenConfig.Api.URL + string.Format("/slot_machines/{0}/draw", slotMachineId);
        DrawSlotMachineRequest req = new DrawSlotMachineRequest()
        {
            draw_count = count
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // デッキパターン
    public static void GetUserDeckPatterns(Action<UserDeckPatternList> callback)
    {
        string url = MakenConfig.Api.URL + "/user_deck_patterns";

        // Plain GET of deck patterns.
        RequestGet(url, callback);
    }

    public class UpdateUserDeckPatternRequest : ApiRequest
    {
        /// <summary>
        /// Public so callers can fill the three job and weapon pairs before calling
        /// UpdateUserDeckPattern.
        /// </summary>
        public int user_job1_id;
        public int user_weapon1_id;
        public int user_job2_id;
        public int user_weapon2_id;
        public int user_job3_id;
        public int user_weapon3_id;
    }

    public static void UpdateUserDeckPattern(int sequence, UpdateUserDeckPatternRequest req, Action<EmptyResponse> callback)
    {
        // The pattern is named by sequence in the path, not by an id field in the body.
        string url = MakenConfig.Api.URL + string.Format("/user_deck_patterns/{0}", sequence);

        RequestPut(url, req, callback, autoRetry: false);
    }

    private class RenameUserDeckPatternRequest : ApiRequest
    {
        public string name;
    }

    public static void RenameUserDeckPattern(int sequence, string name, Action<EmptyResponse> callback)
    {
        // Same sequence addressing as UpdateUserDeckPattern, on the rename sub-path.
        string url = MakenConfig.Api.URL + string.Format("/user_deck_patterns/{0}/rename", sequence);
        RenameUserDeckPatternRequest req = new RenameUserDeckPatternRequest()
        {
            name = name
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    private class ConfirmUnlockDeckPatternRequest : ApiRequest
    {
    }

    public static void ConfirmUnlockDeckPattern(Action<PaymentConfirmResponse> callback)
    {
        // First half of the unlock pair. The reply's transaction_id goes to
        // ExecuteUnlockDeckPattern.
        string url = MakenConfig.Api.URL + "/user_deck_patterns/unlock/confirm";
        ConfirmUnlockDeckPatternRequest req = new ConfirmUnlockDeckPatternRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void ExecuteUnlockDeckPattern(int transactionId, Action<DeckPatternUnlockResult> callback)
    {
        // Second half of the unlock pair, using the shared PaymentExecuteRequest.
        string url = MakenConfig.Api.URL + "/user_deck_patterns/unlock/execute";
        PaymentExecuteRequest req = new PaymentExecuteRequest()
        {
            transaction_id = transactionId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 素材 (マテリア)
    public static void GetUserMaterials(Action<UserMaterialList> callback)
    {
        string url = MakenConfig.Api.URL + "/user_materials";

        // Plain GET of materials.
        RequestGet(url, callback);
    }

    public static void GetUserWeaponsWithDepotStored(Action<UserWeaponList> callback)
    {
        // Same endpoint as GetUserWeapons, with with_depot_stored=true added.
        string url = MakenConfig.Api.URL + "/user_weapons?with_depot_stored=true";

        RequestGet(url, callback);
    }

    private class UserMaterialRequest : ApiRequest
    {
        /// <summary>
        /// Shared by EquipMaterial and RemoveMaterial, which differ only in path.
        /// </summary>
        public int user_material_id;
    }

    public static void EquipMaterial(int userWeaponId, int userMaterialId, Action<EmptyResponse> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/user_weapons/{0}/equip_material", userWeaponId);
        UserMaterialRequest req = new UserMaterialRequest()
        {
            user_material_id = userMaterialId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void RemoveMaterial(int userWeaponId, int userMaterialId, Action<EmptyResponse> callback)
    {
        // Mirror of EquipMaterial on the remove path.
        string url = MakenConfig.Api.URL + string.Format("/user_weapons/{0}/remove_material", userWeaponId);
        UserMaterialRequest req = new UserMaterialRequest()
        {
            user_material_id = userMaterialId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    private class RemoveAllMaterialsRequest : ApiRequest
    {
    }

    public static void RemoveAllMaterials(Action<EmptyResponse> callback)
    {
        // Fixed path with only the token in the body.
        string url = MakenConfig.Api.URL + "/user_materials/remove_all";
        RemoveAllMaterialsRequest req = new RemoveAllMaterialsRequest();

        RequestPost(url, req, callback, autoRetry: false);
    }

    private class ProtectMaterialRequest : ApiRequest
    {
        /// <summary>
        /// The @ lets the C# keyword serve as a field name; the name itself is "protected".
        /// </summary>
        public bool @protected;
    }

    public static void ProtectMaterial(int userMaterialId, bool value, Action<EmptyResponse> callback)
    {
        // The material goes in the path and the flag goes in the body.
        string url = MakenConfig.Api.URL + string.Format("/user_materials/{0}/protect", userMaterialId);
        ProtectMaterialRequest req = new ProtectMaterialRequest()
        {
            @protected = value
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    private class ComposeMaterialRequest : ApiRequest
    {
        public int material_recipe_id;
    }

    public static void ComposeMaterial(int materialRecipeId, Action<MaterialCompositionResult> callback)
    {
        // The recipe is chosen by id in the body.
        string url = MakenConfig.Api.URL + "/user_materials/compose";
        ComposeMaterialRequest req = new ComposeMaterialRequest()
        {
            material_recipe_id = materialRecipeId
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    private class FuseMaterialsRequest : ApiRequest
    {
        public int[] user_material_ids;
    }

    public static void FuseMaterials(int baseUserMaterialId, int[] userMaterialIds, Action<MaterialFusionResult> callback)
    {
        // The base material goes in the path; the materials fused into it go in the body.
        string url = MakenConfig.Api.URL + string.Format("/user_materials/{0}/fuse", baseUserMaterialId);
        FuseMaterialsRequest req = new FuseMaterialsRequest()
        {
            user_material_ids = userMaterialIds
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    private class CrushMaterialsRequest : ApiRequest
    {
        public int[] user_material_ids;
    }

    public static void ConfirmCrushMaterials(int[] userMaterialIds, Action<MaterialCrushConfirmResult> callback)
    {
        // The confirm step and CrushMaterials share the same request class and ids, on different
        // paths.
        string url = MakenConfig.Api.URL + "/user_materials/crush/confirm";
        CrushMaterialsRequest req = new CrushMaterialsRequest()
        {
            user_material_ids = userMaterialIds
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void CrushMaterials(int[] userMaterialIds, Action<MaterialCrushResult> callback)
    {
        // Same ids as the confirm step, on the execute path.
        string url = MakenConfig.Api.URL + "/user_materials/crush";
        CrushMaterialsRequest req = new CrushMaterialsRequest()
        {
            user_material_ids = userMaterialIds
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void GetMaterialRecipe(Action<MaterialRecipeList> callback)
    {
        // Plain GET of material recipes.
        string url = MakenConfig.Api.URL + "/material_recipes";

        RequestGet(url, callback);
    }

    public static void GetMaterialPurityRanks(int userMaterialId, Action<MaterialPurityRankList> callback)
    {
        // The material id goes in the path.
        string url = MakenConfig.Api.URL + string.Format("/user_materials/{0}/purity_ranks", userMaterialId);

        RequestGet(url, callback);
    }

    // 武器ボイス
    public static void GetUserWeaponVoice(int userWeaponId, Action<UserWeaponVoice> callback)
    {
        // The path uses the user weapon id.
        string url = MakenConfig.Api.URL + string.Format("/user_weapons/{0}/voices", userWeaponId);

        RequestGet(url, callback);
    }

    private class PlayWeaponVoiceRequest : ApiRequest
    {
        public int count;
    }

    public static void PlayWeaponVoice(int weaponId, int count, Action<WeaponVoiceUnlockResult> callback)
    {
        // This path uses the weapon id, not the user weapon id.
        string url = MakenConfig.Api.URL + string.Format("/weapons/{0}/play_voice", weaponId);
        PlayWeaponVoiceRequest req = new PlayWeaponVoiceRequest()
        {
            count = count
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 倉庫への出し入れ
    private class TakeInAndOutFromDepotRequest : ApiRequest
    {
        public int[] take_in_user_weapon_ids;
        public int[] take_out_user_weapon_ids;
    }

    public static void TakeInAndOutFromDepot(int[] inIds, int[] outIds, Action<EmptyResponse> callback)
    {
        // Weapons moving in and out go in the same request, as two separate arrays.
        string url = MakenConfig.Api.URL + "/user_weapons/depot";
        TakeInAndOutFromDepotRequest req = new TakeInAndOutFromDepotRequest()
        {
            take_in_user_weapon_ids = inIds,
            take_out_user_weapon_ids = outIds
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // シナリオページ
    public static void GetScenarioPages(int scenarioId, Action<ScenarioPageList> callback)
    {
        // The scenario id goes in the path.
        string url = MakenConfig.Api.URL + string.Format("/scenarios/{0}/pages", scenarioId);

        RequestGet(url, callback);
    }

    // イベント
    public static void GetEvent(int eventId, Action<EventTop> callback)
    {
        // The event id goes in the path.
        string url = MakenConfig.Api.URL + string.Format("/events/{0}", eventId);

        RequestGet(url, callback);
    }

    // 投票
    public static void GetVoting(Action<Voting> callback)
    {
        // Plain GET of the voting data. GetVoteRanking uses a sub-path.
        string url = MakenConfig.Api.URL + "/voting";

        RequestGet(url, callback);
    }

    public static void GetVoteRanking(Action<VoteRanking> callback)
    {
        string url = MakenConfig.Api.URL + "/voting/ranking";

        RequestGet(url, callback);
    }

    private class VoteRequest : ApiRequest
    {
        public int weapon_id;
        public int ticket1_count;
        public int ticket2_count;
    }

    public static void Vote(int weaponId, int ticket1, int ticket2, Action<VoteResult> callback)
    {
        // Both ticket counts go in the body next to the weapon id.
        string url = MakenConfig.Api.URL + "/voting/vote";
        VoteRequest req = new VoteRequest()
        {
            weapon_id = weaponId,
            ticket1_count = ticket1,
            ticket2_count = ticket2
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    public static void GenerateTopicUrl(string topicCode, Action<Url> callback)
    {
        // A null code becomes empty and is percent-encoded before being put in the query.
        string url = MakenConfig.Api.URL + "/urls/generate_topic?code=" + Uri.EscapeDataString(topicCode ?? string.Empty);

        RequestGet(url, callback);
    }

    // アイテム (PvP用)
    public static void GetPvpUserItems(Action<UserItemList> callback)
    {
        // Subset path under user_items, like the ticket list.
        string url = MakenConfig.Api.URL + "/user_items/pvp";

        RequestGet(url, callback);
    }

    // ルーム
    public static void GetFilteredRooms(int deckSequence, int[] areaIds, Action<RoomList> callback)
    {
        // Area ids are joined with commas, so deck 2 with areas {3, 7} gives
        // "/rooms/filtered?deck_sequence=2&area_ids=3,7". An empty array leaves area_ids empty.
        string url = MakenConfig.Api.URL + string.Format("/rooms/filtered?deck_sequence={0}&area_ids={1}", deckSequence, string.Join(",", areaIds.Select(id => id.ToString()).ToArray()));

        RequestGet(url, callback);
    }

    private class UpdateRoomStampRequest : ApiRequest
    {
        public int stamp_id;
    }

    public static void UpdateRoomStamp(int roomId, int stampId, Action<EmptyResponse> callback)
    {
        // The room goes in the path; the stamp id goes in the body.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/stamp", roomId);
        UpdateRoomStampRequest req = new UpdateRoomStampRequest()
        {
            stamp_id = stampId
        };

        RequestPut(url, req, callback, autoRetry: false);
    }

    // チャット
    public static void PostWorldMessage(int number, string messageBody, Action<PostMessageResult> callback)
    {
        // The world number goes in the path. The body reuses PostMessageRequest with serial false.
        string url = MakenConfig.Api.URL + string.Format("/worlds/{0}/messages", number);
        PostMessageRequest req = new PostMessageRequest()
        {
            body = messageBody
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    private class PostSerialMessageToGuildRequest : ApiRequest
    {
        public string body;
        /// <summary>
        /// An int here, unlike the bool serial in PostMessageRequest.
        /// </summary>
        public int serial;
    }

    public static void PostSerialMessageToGuild(int guildId, string messageBody, int serial, Action<PostMessageResult> callback)
    {
        string url = MakenConfig.Api.URL + string.Format("/guilds/{0}/serial_messages", guildId);
        PostSerialMessageToGuildRequest req = new PostSerialMessageToGuildRequest()
        {
            body = messageBody,
            serial = serial
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    private class ReportMessageRequest : ApiRequest
    {
        public string message_gid;
    }

    public static void ReportMessage(string messageGid, Action<EmptyResponse> callback)
    {
        // The message is named by its gid string in the body.
        string url = MakenConfig.Api.URL + "/messages/report";
        ReportMessageRequest req = new ReportMessageRequest()
        {
            message_gid = messageGid
        };

        RequestPost(url, req, callback, autoRetry: false);
    }
    // プレゼントを受け取る(gid指定)
    private class ReceiveUserGiftByGidRequest : ApiRequest
    {
        /// <summary>
        /// A string array, so gids can share the /user_gifts/receive path with the int-id
        /// overloads.
        /// </summary>
        public string[] id;
    }

    public static void ReceiveUserGift(string gid, Action<ReceiveGiftResult> callback)
    {
        string url = MakenConfig.Api.URL + "/user_gifts/receive";
        // Wraps the single gid in a one-element array.
        ReceiveUserGiftByGidRequest req = new ReceiveUserGiftByGidRequest()
        {
            id = new string[] { gid }
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // プレゼントを受け取る(一括、timestampから続きを受け取る)
    private class ReceiveAllUserGiftsFromRequest : ApiRequest
    {
        public int timestamp;
    }

    public static void ReceiveAllUserGifts(int timestamp, Action<ReceiveGiftResult> callback)
    {
        // Same path as the parameterless overload, with a timestamp added to the body.
        string url = MakenConfig.Api.URL + "/user_gifts/receive_all";
        ReceiveAllUserGiftsFromRequest req = new ReceiveAllUserGiftsFromRequest()
        {
            timestamp = timestamp
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 部屋を作る(部屋とスタンプを返す)
    public static void CreateRoom(int questId, int difficulty, bool limited, int userDeckSequence,
                                  RoomCategory category, Action<RoomCreateResult> callback)
    {
        // Same body and path as the earlier CreateRoom. Only the callback type differs, so the
        // declared parameter type of the callback picks the overload, and the reply is unpacked as
        // RoomCreateResult.
        string url = MakenConfig.Api.URL + "/rooms";
        CreateRoomRequest req = new CreateRoomRequest()
        {
            quest_id = questId,
            difficulty = difficulty,
            limited = limited,
            user_deck_sequence = userDeckSequence,
            category = (int) category
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 部屋に入室する(部屋とスタンプを返す) 指定のユーザー編成デッキで入室
    public static void EnterRoom(int roomId, int userDeckSequence, Action<RoomEnterResult> callback)
    {
        // Same request as the Action<Room> overload. The callback's parameter type selects this
        // one, and the reply is unpacked as RoomEnterResult.
        string url = MakenConfig.Api.URL + string.Format("/rooms/{0}/enter", roomId);
        EnterRoomRequest req = new EnterRoomRequest()
        {
            user_deck_sequence = userDeckSequence
        };

        RequestPost(url, req, callback, autoRetry: false);
    }

    // 部屋一覧を取得 指定のユーザー編成デッキで入室できる部屋
    public static void GetRooms(int deckSequence, Action<RoomList> callback)
    {
        // deck_sequence is added as a decimal number.
        string url = MakenConfig.Api.URL + string.Format("/rooms?deck_sequence={0}", deckSequence);

        RequestGet(url, callback);
    }

    // バトル開始 使うアイテムを指定
    public static void StartPvpBattle(int userId, int userDeckSequence, bool randomMatching, int[] itemIds, Action<BattleSession> callback)
    {
        // The full overload: it sets every field of StartPvpBattleRequest, including item_ids.
        string url = MakenConfig.Api.URL + "/pvp/start_battle";
        StartPvpBattleRequest req = new StartPvpBattleRequest()
        {
            user_id = userId,
            user_deck_sequence = userDeckSequence,
            random_matching = randomMatching,
            item_ids = itemIds
        };

        RequestPost(url, req, callback, autoRetry: false);
    }
}
