/*
 * Wraps one BestHTTP request, either plain or streamed to a file, adding reachability waiting,
 * retries and timeouts, and exposes the outcome through the IResponse properties. Get and Download
 * build an instance, SetRetry sets the retry limit, and Send starts the Connection coroutine. That
 * coroutine loops once per attempt: it resets state, deletes any target file, waits for
 * connectivity, sends, and polls isDone each frame while reporting progress. BestHTTP calls
 * Callback as the request changes state, and the handlers either append streamed fragments to the
 * file or record error and warning text. The loop then reads these to decide whether to retry, and
 * finally invokes onComplete with this object.
 */
using Org.BouncyCastle.Crypto.Tls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BestHTTP;

namespace Nordatro
{
    public class HTTP : IRequest, IResponse
    {
        public const string ConnectionErrorMessage = "魔界と通信できないモチ！\nもう一度がんばってみるモチ！";

        private BestHTTP.HTTPRequest www;

        public string url { get; private set; }

        public BestHTTP.HTTPMethods method { get; private set; }

        public bool streaming { get; private set; }

        public string file { get; private set; }

        public int retry { get; private set;}

        public bool isError { get; private set; }

        public float progress { get; private set; }

        public Exception error { get; private set; }
        
        public string warning { get; private set; }

        public BestHTTP.HTTPResponse response
        {
            get
            {
                // This is null before the first send, and again after Reset at the start of each
                // attempt.
                return this.www == null ? null : this.www.Response;
            }
        }

        public int code
        {
            get
            {
                // The value is -1 whenever no response object exists, which Connection also treats
                // as a failure.
                return this.response != null ? this.response.StatusCode : -1;
            }
        }

        public bool isDone
        {
            get
            {
                // The BestHTTP request is an enumerator whose MoveNext returns false once it has
                // finished. Done therefore means a request exists and reports no further work. A
                // streamed response must also report IsStreamingFinished.
                var isDone = this.www != null ? !this.www.MoveNext() : false;

                if(this.response != null && this.response.IsStreamed)
                {
                    isDone = isDone && this.response.IsStreamingFinished;
                }

                return isDone;
            }
        }

        static bool initialize = false;

        public static void Init()
        {
            // Only the first call changes settings: up to 30 connections per server, idle
            // connections closed after 3 seconds, and the alternate SSL stack on by default.
            if(!initialize)
            {
                HTTPManager.MaxConnectionPerServer = 30;
                HTTPManager.MaxConnectionIdleTime = TimeSpan.FromSeconds(3);
                HTTPManager.UseAlternateSSLDefaultValue = true;
                initialize = true;
            }
        }

        private void Reset()
        {
            this.isError = false;
            this.progress = 0;
            this.error = null;
            this.warning = null;
            // Clearing www makes isDone false and code -1 until the next request object is
            // created.
            this.www = null;
        }

        /// <summary>
        /// This flag is shared across all requests so that one connection-error prompt is shown at
        /// a time; Reachability sets and clears it.
        /// </summary>
        public static bool ShowConnectionError = false;

        static TimeSpan ConnectTimeoutSec = TimeSpan.FromSeconds(20); //!< 接続のタイムアウト時間 [sec]

        static TimeSpan RequestTimeoutSec = TimeSpan.FromSeconds(60); //!< リクエストのタイムアウト時間 [sec]


        /// <summary>
        /// GETリクエストの作成
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static IRequest Get(string url)
        {
            var request = new HTTP();

            request.url = url;
            request.method = BestHTTP.HTTPMethods.Get;
            request.streaming = false;

            return request;
        }

        /// <summary>
        /// ファイルをダウンロードする
        /// </summary>
        public static IRequest Download(string url, string file)
        {
            var request = new HTTP();

            request.url = url;
            request.file = file;
            request.method = BestHTTP.HTTPMethods.Get;
            // Streaming makes BestHTTP deliver fragments during the download, and the handlers
            // append them to file.
            request.streaming = true;

            return request;
        }

        public IRequest SetRetry(int count)
        {
            // 0, the default, means no retry, and a negative count means retrying without limit.
            // For example, 2 allows three attempts in all.
            this.retry = count;
            return this;
        }

        private void Callback(HTTPRequest request, HTTPResponse response)
        {
            switch (request.State)
            {
                // The request is currently processed. You can only receive this when the request.UseStreaming is true.
                case HTTPRequestStates.Processing:
                    this.RequestProcessing(request, response);
                    break;

                // The request finished without any problem.
                case HTTPRequestStates.Finished:
                    this.RequestFinished(request, response);
                    break;

                // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                case HTTPRequestStates.Error:
                    this.RequestError(request, response);
                    break;

                // The request aborted, initiated by the user.
                case HTTPRequestStates.Aborted:
                    this.RequestAborted(request, response);
                    break;

                // Connecting to the server is timed out. 
                case HTTPRequestStates.ConnectionTimedOut:
                    this.ConnectTimeout(request, response);
                    break;

                // The request didn't finished in the given time.
                case HTTPRequestStates.TimedOut:
                    this.RequestTimeout(request, response);
                    break;
            }
        }

        private void ProcessFragments(List<byte[]> fragments)
        {
            if (fragments != null && 0 < fragments.Count)
            {
                try
                {
                    // Append is required because fragments arrive in several batches, across the
                    // Processing and Finished callbacks.
                    using (var fileStream = new System.IO.FileStream(this.file, System.IO.FileMode.Append))
                    {
                        for (int i = 0; i < fragments.Count; i++)
                        {
                            fileStream.Write(fragments[i], 0, fragments[i].Length);
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    MakenUtil.LogException(ex);
                    // A write failure is kept in error, which makes Connection mark the attempt as
                    // failed and retry it when allowed.
                    this.error = ex;
                }
            }
        }

        private void RequestProcessing(HTTPRequest request, HTTPResponse response)
        {
            // To get the incomplete response:
            if (response.IsStreamed && !string.IsNullOrEmpty(this.file))
            {
                // Fragments are drained as they arrive; the Finished handler drains whatever
                // remains.
                this.ProcessFragments(response.GetStreamedFragments());
            }
        }

        private void RequestFinished(HTTPRequest request, HTTPResponse response)
        {
            // Request finished without any problem.
            if (response.IsSuccess)
            {
                // To get the incomplete response:
                if (response.IsStreamed && !string.IsNullOrEmpty(this.file))
                {
                    this.ProcessFragments(response.GetStreamedFragments());
                }
            }
            else // Request finished without any problem, but the server sent an error
            {
                // You should examine the response to determine what should happen next. For this example: display the error.
                var message = "Request finished Successfully, but the server sent an error. Uri: {0} Status Code: {1}-{2} Message: {3}";

                // A non-success status still reaches Finished. It is turned into an Exception so
                // that it is logged and the retry logic sees it like a transport error.
                message = string.Format(message, request.Uri, response.StatusCode, response.Message, response.DataAsText);

                this.error = new Exception(message);
            }
        }

        private void RequestError(HTTPRequest request, HTTPResponse response)
        {
            var message = "Request Finished with Error! Uri: {0} Message: {1}";
            if (request.Exception != null)
            {
                message = string.Format(message, request.Uri, request.Exception.Message);
                // The library's exception is kept as the inner exception when one is present.
                this.error = new Exception(message, request.Exception);
            }
            else
            {
                message = string.Format(message, request.Uri, "No Exception");
                this.error = new Exception(message);
            }
        }

        private void RequestAborted(HTTPRequest request, HTTPResponse response)
        {
            // Aborts and timeouts only record a warning. The failure is detected later from the
            // missing or non-200 response.
            this.warning = "Request Aborted! Uri: " + request.Uri;
        }

        private void ConnectTimeout(HTTPRequest request, HTTPResponse response)
        {
            this.warning = "Connection Timed Out! Uri: " + request.Uri;
        }

        private void RequestTimeout(HTTPRequest request, HTTPResponse response)
        {
            this.warning = "Processing the request Timed Out! Uri: " + request.Uri;
        }

        private void OnProgress(BestHTTP.HTTPRequest originalRequest, int downloaded, int downloadLength)
        {
            // This is the fraction of bytes received; Connection compares it between frames to
            // spot a stalled stream.
            this.progress = (float)downloaded / (float)downloadLength;
        }

        public void Send(Action<IResponse> onComplete, Action<float> onProgress = null)
        {
            HTTP.Init();

            // Init runs on every send, but only its first call changes settings.
            Coroutine.Entry(HTTP.Connection(this, onComplete, onProgress));
        }

        /// <summary>
        /// 通信処理
        /// </summary>
        private static IEnumerator Connection(HTTP request, Action<IResponse> onComplete, Action<float> onProgress)
        {
            if(request.url.StartsWith("http://"))
            {
                // Every plain http URL is rewritten to https before the Uri is built.
                request.url = request.url.Replace("http://", "https://");
            }

            var uri = new Uri(request.url);
            var reconnect = false; // 直接通信エラー時の処理
            var counter = 0;
            // -1 never equals a real fraction, so the first poll always reports progress.
            var progress = -1f;

            // 通信 -> 失敗でやり直せるループ
            do
            {
                // 初期化
                request.Reset();
                reconnect = false;

                // ファイルが存在したら、消しておく
                if (!string.IsNullOrEmpty(request.file))
                {
                    try
                    {
                        // The delete runs on every attempt, including retries, so each attempt
                        // writes a fresh file.
                        System.IO.File.Delete(request.file);
                    }
                    catch
                    {
                        // 消せなかったらしょうがない
                        request.isError = true;
                        // Without a delete the append would extend an old file, so the coroutine
                        // stops here after reporting the failure to onComplete.
                        if (null != onComplete)
                        {
                            onComplete.Invoke(request);
                        }
                        yield break;
                    }
                }

                // 接続待機
                IEnumerator reachability = Reachability();
                // Drives the Reachability enumerator by hand, yielding one frame per step. The
                // attempt waits while any connection-error prompt is open or the network is
                // unreachable.
                while (reachability.MoveNext())
                {
                    yield return null;
                }

                request.www = new BestHTTP.HTTPRequest(uri);

                request.www.MethodType = request.method;
                request.www.UseStreaming = request.streaming;
                request.www.IsKeepAlive = true;
                request.www.DisableCache = true;         // No caching is done by default
                request.www.DisableRetry = true;         // To avoid the resending of the request if an error occurs.
                request.www.IsCookiesEnabled = false;

                // タイムアウトの指定
                request.www.ConnectTimeout = ConnectTimeoutSec;
                // A streamed download has no whole-request limit; the loop below aborts it once it
                // makes no progress for RequestTimeoutSec.
                request.www.Timeout = request.streaming ? System.Threading.Timeout.InfiniteTimeSpan : RequestTimeoutSec;

                if (request.www.UseStreaming)
                {
                    // Fragments are delivered in chunks of 512 KiB (1024 × 512 bytes).
                    request.www.StreamFragmentSize = (1024 * 512);
                }

                // Callback and OnProgress are bound to this instance, so the handlers write into
                // the same object that onComplete later receives.
                request.www.Callback = new OnRequestFinishedDelegate(request.Callback);

                request.www.OnProgress = request.OnProgress;

                request.www.UseAlternateSSL = true;
                request.www.CustomCertificateVerifyer = new SSLCustomVerifier();

                request.www.Send();

                var lastUpdated = UnityEngine.Time.realtimeSinceStartup;
                // Each change in progress resets the stall clock and is forwarded to onProgress.
                // For streamed requests, more than 60 seconds (RequestTimeoutSec) without a change
                // aborts the transfer.
                while (!request.isDone)
                {
                    // タイムアウト時間以上更新がなかったら、abortする
                    if(progress != request.progress)
                    {
                        // 今回の更新
                        progress = request.progress;
                        lastUpdated = UnityEngine.Time.realtimeSinceStartup;

                        // コールバック実行
                        if(null != onProgress)
                        {
                            onProgress.Invoke(progress);
                        }
                    }
                    else
                    {
                        if(request.streaming)
                        {
                            // 判定
                            var delta = UnityEngine.Time.realtimeSinceStartup - lastUpdated;
                            if(HTTP.RequestTimeoutSec.TotalSeconds < delta)
                            {
                                request.www.Abort();
                            }
                        }
                    }

                    yield return null;
                }

                // 最後の更新
                if (null != onProgress)
                {
                    // A final report is sent even if the value has not changed since the last
                    // poll.
                    onProgress.Invoke(request.progress);
                }

                // エラー判定
                if (null != request.error)
                {
                    MakenUtil.LogException(request.error);
                }

                if (!string.IsNullOrEmpty(request.warning))
                {
                    UnityEngine.Debug.LogWarning(request.warning);
                }

                // レスポンスから判定
                var response = request.www.Response;

                // Any status other than 200, including a missing response after timeout or abort,
                // or a recorded error, is treated as failure and eligible for retry.
                if (response == null || response.StatusCode != 200 || null != request.error)
                {
                    request.isError = true;
                    reconnect = true;
                }

                // リトライの判定
                if (0 <= request.retry && request.retry <= counter)
                {
                    // Retrying stops once counter reaches retry. With retry set to 1, the first
                    // failure retries (counter 0) and the second ends the loop (counter 1).
                    reconnect = false;
                }

                // やり直し
                if (reconnect)
                {
                    // 次の通信まで時間を開ける
                    var wait = UnityEngine.Time.realtimeSinceStartup + 3f;
                    // Waits 3 seconds of real time, unaffected by time scale, before the next
                    // attempt.
                    while (UnityEngine.Time.realtimeSinceStartup < wait)
                    {
                        yield return null;
                    }

                    counter++;
                }

            } while (reconnect);

            // コールバック
            if (null != onComplete)
            {
                // Reset runs at the start of each attempt, so isError, error and warning describe
                // only the last attempt.
                onComplete.Invoke(request);
            }
        }

        // 接続待機
        public static IEnumerator Reachability()
        {
            // エラー待ち
            while (HTTP.ShowConnectionError)
            {
                // Another request's prompt is waited out first, so only one prompt is shown at a
                // time.
                yield return null;
            }

            // 通信安定待ち
            while (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                // The prompt repeats until a check finds the network reachable again. Each pass
                // waits for the confirm callback to clear confirm.
                HTTP.ShowConnectionError = true;

                var confirm = true;

                // 通信エラー表示
                SceneFront.TryShowConfirm(HTTP.ConnectionErrorMessage, () => { confirm = false; });

                do
                {
                    yield return null;
                } while (confirm);
            }

            // The flag is cleared once the network is reachable, releasing any requests that were
            // waiting on it.
            HTTP.ShowConnectionError = false;
        }
    }
}
