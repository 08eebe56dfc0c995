/*
 * Runs HTTP requests as coroutines that are stepped by hand on one long-lived Unity object.
 * SendRequest wraps the call in a WWWWrapper that holds the callback and retry flags. It starts
 * the coroutine with one MoveNext and adds it to a list, which Update advances each frame. Each
 * coroutine can wait first, then sends, polls isDone, and finally calls RequestFinish or picks a
 * retry path that resets the same wrapper and queues a new coroutine.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;

namespace Api
{
	public class RequestManager : MonoBehaviour
	{
		const float autoRetryInterval = 1f;
		const string ErrorMessage = "通信に失敗しました。電波の状態が良い所でやり直してください。";

		static RequestManager manager = null;
		public static RequestManager Instance {
			get {
				// Resolved on first access: a RequestManager already in the scene is reused,
				// otherwise a new object is created for it, and either way the object is kept
				// across scene loads.
				if (manager == null) {
					// find.
					manager = GameObject.FindObjectOfType<RequestManager>();
					if (manager == null) {
						// create new.
						var manager_object = new GameObject("~RequestManager");
						manager = manager_object.AddComponent<RequestManager>();
					}
					DontDestroyOnLoad(manager.gameObject);
				}
				return manager;
			}
		}

		// 実行中のリクエストを記録し、その進捗を各フレームで更新する.
		List<System.Collections.IEnumerator> requests = new List<System.Collections.IEnumerator>();

		void Awake()
		{
			// A manager that is not the one Instance resolves to destroys its own object, which
			// leaves a single manager.
			if (GetComponent<RequestManager>() != RequestManager.Instance) {
				Destroy(this.gameObject);
			}
		}

		void Update()
		{
			// MoveNext both advances each coroutine one step and reports whether it has ended, so
			// finished requests drop out in this same pass.
			requests.RemoveAll((System.Collections.IEnumerator req) => {
				return !req.MoveNext();
			});
		}

		// API通信関数.
		public void SendRequest(
			HTTPMethods method,
			string url,
			byte[] data,
			Dictionary<string, string> headers,
			System.Action<WWWWrapper> callback,
			bool enableRetry = true,
			bool autoRetry = false,
			double timeout = 5d)
		{
			var wwww = new WWWWrapper(method, url, data, headers, timeout);
			wwww.OnRequestFinish = callback;
			wwww.enableRetry = enableRetry;
			wwww.autoRetry = autoRetry;
			var req = RequestCoroutine(wwww, 0f);
			// When wait is zero, this first step already reaches wwww.SendRequest, so the request
			// goes out during this call instead of on the next frame.
			req.MoveNext(); // 開始待機.

			this.requests.Add(req);
		}

		// リクエストを送信し、レスポンスが返ってくるまで待機する.
		IEnumerator RequestCoroutine(WWWWrapper wwww, float wait)
		{
			// 開幕wait.
			while (0 < wait) {
				yield return null;
				wait -= Time.deltaTime;
			}

			wwww.SendRequest();
			while (!wwww.isDone) {
				yield return null;
			}

			// A GET answered with 400 while count is 1 is resent at once. Other failures retry
			// after autoRetryInterval (1 second) when autoRetry is set. Otherwise the coroutine
			// waits wwww.interval seconds and then asks the user with ErrorMessage before
			// retrying.
			if (wwww.NeedRetry()) {
				// エラー時の処理.
				if (wwww.GetStatus() == 400 && wwww.count == 1 && wwww.method == HTTPMethods.Get) {
					// 400 Bad Requestはプロジェクト全体でおかしなAPIを叩いているかありえない.

					Debug.LogFormat("BadRequest {0}", wwww.uri);

					// 敢えて再送.
					this.Retry(wwww, 0f);
				} else {
					if (wwww.autoRetry) {
						// 自動リトライ.
						this.Retry(wwww, autoRetryInterval);
					} else {
						// 待機後、ユーザーに確認してからリトライする.
						float interval = wwww.interval;
						while (0 < interval) {
							yield return null;
							interval -= Time.deltaTime;
						}

						Nordatro.SceneFront.TryShowConfirm(ErrorMessage,
													   () => this.Retry(wwww, 0f));
					}
				}
			} else {
				wwww.RequestFinish();
			}
		}

		void Retry(WWWWrapper wwww, float wait)
		{
			// The wrapper is reset before it is passed to a new coroutine, because the same object
			// is sent again with its callback and flags intact.
			wwww.Reset(); // リトライ内容をリセット
			var req = RequestCoroutine(wwww, wait);
			req.MoveNext();
			this.requests.Add(req);
		}
	}
}
