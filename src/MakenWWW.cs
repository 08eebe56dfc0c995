/*
 * Runs HTTP requests through BestHTTP as coroutines handed to WWWQueue, which steps them from its
 * Update. Each public call builds a Manager holding the method, URL, body, headers and settings,
 * enqueues its fetch and returns the manager at once, so the caller can register callbacks and set
 * retry and timeout before the queue first steps the fetch. Fetch repeats attempts according to
 * the retry setting, reports progress every frame, calls Success with text or bytes on a
 * successful status, calls Error only when the device has no network, and calls Finish once at the
 * end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;

/// <summary>
/// 通信クラス
/// </summary>
public static class MakenWWW {
	/// <summary>
	/// 再接続間隔
	/// </summary>
	static float ReconnectWait = 5000f;

	/// <summary>
	/// WWWエラー
	/// </summary>
	public class WWWException : Exception {
		string text;
		/// <summary>
		/// ToString returns only the given text; the base Message is left at its default.
		/// </summary>
		public WWWException( string text ) {
			this.text = text;
		}

    	public override string ToString()
    	{
			return text;
    	}
    }

	/// <summary>
	/// Wifi接続状況
	/// </summary>
	static bool IsNetwork {
		get{
			// True for any reachability, carrier data as well as local network.
			return !(Application.internetReachability == NetworkReachability.NotReachable);
		}
	}

	/// <summary>
	/// リアルタイム
	/// </summary>
	static float RealtimeMsec {
		get {
			return Time.realtimeSinceStartup * 1000f;
		}
	}

	/// <summary>
	/// ヘッダーの統合
	/// </summary>
	static Dictionary<string,string> MergeHash(Dictionary<string,string> wwwFormHeaders, Dictionary<string,string> externalHeaders) {
		// Entries of externalHeaders overwrite same-named entries in wwwFormHeaders, which is
		// changed in place and returned.
		foreach( var header in externalHeaders ) {
			wwwFormHeaders[ header.Key ] = header.Value;
		}
		return wwwFormHeaders;
	}

	/// <summary>
	/// 文字列を取得する
	/// </summary>
	public static IManager<string> Get(string url, Dictionary<string,string> headers = null) {
		var manager = new Manager<string> (HTTPMethods.Get, url, headers);
		WWWQueue.Enqueue (FetchText(manager));
		return manager;
	}

	/// <summary>
	/// Bytesを取得する
	/// </summary>
	public static IManager<byte[]> GetAndGetBytes(string url, Dictionary<string,string> headers = null) {
		var manager = new Manager<byte[]> (HTTPMethods.Get, url, headers);
		WWWQueue.Enqueue (FetchBytes(manager));
		return manager;
	}

	/// <summary>
	/// 文字列をPOSTする
	/// </summary>
	public static IManager<string> Post(string url, byte[] data, Dictionary<string,string> headers = null) {
		var manager = new Manager<string> (HTTPMethods.Post, url, data, headers);
		WWWQueue.Enqueue (FetchText(manager));
		return manager;
	}

	/// <summary>
	/// BytesをPOSTし、Bytesを取得する
	/// </summary>
	public static IManager<byte[]> PostAndGetBytes(string url, byte[] data, Dictionary<string,string> headers = null) {
		var manager = new Manager<byte[]> (HTTPMethods.Post, url, data, headers);
		WWWQueue.Enqueue (FetchBytes(manager));
		return manager;
	}

	static IEnumerator FetchText(Manager<string> manager) {
		return Fetch (manager, (BestHTTP.HTTPResponse res)=>{
			manager.CallSuccess(res.DataAsText);
		});
	}

	static IEnumerator FetchBytes(Manager<byte[]> manager) {
		return Fetch (manager, res=>{
			manager.CallSuccess(res.Data);
		});
	}

	/// <summary>
	/// Each pass builds a fresh request. An attempt counts toward the retry limit only after
	/// success or when the network is unreachable; a failure while the network is reachable waits
	/// ReconnectWait (5000 ms) and repeats without counting, so it can loop for as long as the
	/// server keeps failing.
	/// </summary>
	static IEnumerator Fetch<T>(Manager<T> manager, Action<HTTPResponse> success) {
		int counter = 0;
		bool isSuccess = false;
		while (!isSuccess && manager.IsRetry(counter)) {
			var request = manager.CreateRequest ();

			// timeout is in seconds and sets both the connect and the overall limit; zero or less
			// stands for no limit and is given 24 hours.
			if (0 < manager.timeout) {
				TimeSpan timoutSpan = TimeSpan.FromSeconds (manager.timeout);
				request.ConnectTimeout = timoutSpan;
				request.Timeout = timoutSpan;
			} else {
				// 無限待たせる
				request.ConnectTimeout = request.Timeout = TimeSpan.FromHours (24.0);
			}

			bool isConnect = true;
			HTTPResponse response = null;
			request.Callback = (req,res)=> {
				response = res;
				isConnect = false;
			};

			float current = 0;
			float previous = 0;
			request.OnProgress = (req,down,length) => {
				current = down/(float)length;
			};
			request.Send();

			bool isAbort = false;
			float timeout = -1f;
			// Loops until the request callback clears isConnect. waitTimeout is in milliseconds
			// and guards against stalls: the deadline moves forward whenever progress changes, so
			// with waitTimeout 3000 a download stuck at 0.4 for three seconds is aborted.
			while (isConnect) {
				if( isAbort ) {
					yield return null;
				}

				// Cancelling aborts the request; after the loop the fetch then calls Finish and
				// stops, with neither Success nor Error.
				if( manager.cancel ) {
					request.Abort();
					isAbort = true;
				}

				if (0 < manager.waitTimeout) {
					// timeout starts at -1, so the first pass only sets the deadline.
					if (0 < timeout && current == previous) {
						if (timeout <= RealtimeMsec) {
							request.Abort();
							isAbort = true;
							break;
						}
					} else {
						timeout = RealtimeMsec + manager.waitTimeout;
					}
					previous = current;
				}
				manager.CallProgress (current);
				yield return null;
			}

			manager.CallProgress (current);

			if (manager.cancel) {
				manager.CallFinish ();
				yield break;
			}

			string error = null;
			// Maps the final state to an error text; a Finished request with a non-success status
			// gives its status code and message, such as 404 Not Found.
			if (request.State == HTTPRequestStates.Finished) {
				if (response != null && response.IsSuccess) {
					isSuccess = true;
					success(response);
				} else if (response != null) {
					error = string.Format("{0} {1}", response.StatusCode, response.Message);
				} else {
					error = "No Response";
				}
			} else if (request.State == HTTPRequestStates.Error) {
				if (request.Exception != null) {
					error = request.Exception.Message+"\n"+request.Exception.StackTrace;
				} else {
					error = "No Exception";
				}
			} else if (request.State == HTTPRequestStates.Aborted) {
				error = "Download Timed Out";
			} else if (request.State == HTTPRequestStates.ConnectionTimedOut) {
				error = "Connection Timed Out";
			} else if (request.State == HTTPRequestStates.TimedOut) {
				error = "Request Timed Out";
			}

			bool reconnect = false;
			// With the network reachable the error leads to a silent retry; without it the Error
			// callback fires and the attempt counts.
			if (!string.IsNullOrEmpty (error)) {
				if (IsNetwork) {
					reconnect = true;
				} else {
					manager.CallException(new WWWException(error));
				}
			}

			if (reconnect) {
				float wait = RealtimeMsec + ReconnectWait;
				while (RealtimeMsec <= wait) {
					yield return null;
				}
			} else {
				counter += 1;
			}
		}
		// Reached after success or when IsRetry refuses another attempt.
		manager.CallFinish ();
	}

	/// <summary>
	/// 通信を管理するインターフェース
	/// </summary>
	public interface IManager<T>
	{
		/// <summary>
		/// 通信成功時のコールバック
		/// </summary>
		void Success(Action<T> action);

		/// <summary>
		/// 通信終了時のコールバック
		/// </summary>
		void Finish(Action action);

		/// <summary>
		/// 通信エラー時のコールバック
		/// </summary>
		void Error(Action<Exception> action);

		/// <summary>
		/// 通信経過コールバック
		/// </summary>
		void Progress(Action<float> action);

		/// <summary>
		/// 通信中断
		/// </summary>
		void Cancel ();

		/// <summary>
		/// 再通信を行う回数
		/// </summary>
		void Retry(int value = -1);

		/// <summary>
		/// タイムアウトを発生させる時間
		/// </summary>
		void TimeOut(float value);

		/// <summary>
		/// 通信が継続しているか調べる時間
		/// </summary>
		void WaitTimeOut(float value);
	}

	/// <summary>
	/// 通信管理基礎クラス
	/// </summary>
	public class Manager<T> : IManager<T> {
		/// <summary>
		/// One callback each; registering again replaces the previous one.
		/// </summary>
		System.Action<T> success = null;
		System.Action finish = null;
		System.Action<Exception> error = null;
		System.Action<float> progress = null;

		public Manager(HTTPMethods method, string url, Dictionary<string,string> headers = null) : this(method, url, null, headers) {}

		public Manager(HTTPMethods method, string url, byte[] data = null, Dictionary<string,string> headers = null) {
			this.method = method;
			this.url = url;
			this.data = data;
			this.headers = headers;
		}

		public HTTPMethods method {
			get;
			private set;
		}

		public string url {
			get;
			private set;
		}

		public Dictionary<string,string> headers {
			get;
			private set;
		}

		public byte[] data {
			get;
			private set;
		}

		public bool cancel {
			get;
			private set;
		}

		public int retry {
			get;
			private set;
		}

		public float timeout {
			get;
			private set;
		}

		public float waitTimeout {
			get;
			private set;
		}

		/// <summary>
		/// 通信の準備
		/// </summary>
		public HTTPRequest CreateRequest() {
			// Called once per attempt, so headers and body are applied to every retry.
			HTTPRequest request = new HTTPRequest (new Uri (url));
			request.IsKeepAlive = true;
			request.DisableCache = true;
			if (headers != null) {
				foreach (var header in headers) {
					request.SetHeader (header.Key, header.Value);
				}
			}
			if (data != null) {
				request.RawData = data;
			}
			return request;
		}

		public void Success(Action<T> action) {
			this.success = action;
		}
		
		public void Finish(Action action) {
			this.finish = action;
		}
		
		public void Error(Action<Exception> action) {
			this.error = action;
		}
		
		public void Progress(Action<float> action) {
			this.progress = action;
		}

		public void Cancel() {
			this.cancel = true;
		}

		public void Retry(int value = -1) {
			this.retry = value;
		}

		public void TimeOut(float time) {
			this.timeout = time;
		}

		public void WaitTimeOut(float time) {
			this.waitTimeout = time;
		}

		public void CallSuccess( T data ) {
			if (success != null) success (data);
		}

		public void CallFinish( ) {
			if (finish != null) finish ();
		}

		public void CallException( Exception ex ) {
			if (error != null) error (ex);
		}

		public void CallProgress( float value ) {
			if (progress != null) progress (value);
		}

		/// <summary>
		/// A negative retry means no limit; otherwise attempts counted 0 through retry are allowed,
		/// so Retry(2) gives three counted attempts.
		/// </summary>
		public bool IsRetry( int count ) {
			return (retry < 0 || count <= retry);
		}
	}
}
