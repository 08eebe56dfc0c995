/*
 * Wraps one BestHTTP request so it can be sent, sent again and inspected. The constructor stores
 * the URI, method, body, headers and base timeout, and SendRequest builds a fresh HTTPRequest on
 * each call. Callback records the outcome in the isDone, isSuccess, isAborted and isTimedOut flags
 * and sets a pause in interval. NeedRetry reads those flags and the response. Reset clears the
 * outcome but keeps count, so each resend gets a longer timeout. RequestFinish hands the wrapper
 * to OnRequestFinish.
 */
using BestHTTP;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Api
{
	public class WWWWrapper
	{
		public HTTPMethods method { get; private set; }
		public Dictionary<string, string> headers { get; private set; }
		public byte[] data { get; private set; }
		public double timeSec { get; private set; }
		public Uri uri { get; private set; }
		public Action<WWWWrapper> OnRequestFinish { get; set; }
		public bool enableRetry { get; set; }
		public bool autoRetry { get; set; }
		public bool showError { get; set; }


		public float interval { get; private set; }
		public bool isDone { get; private set; }
		public bool isSuccess { get; private set; }
		public bool isAborted { get; private set; }
		public bool isTimedOut { get; private set; }
		public int count { get; private set; }
		public string error { get; private set; }


		HTTPRequest request;
		HTTPResponse response;
		public byte[] responseData { get { return response != null ? response.Data : null; } }

		public const double timeout = 5;

		public WWWWrapper(HTTPMethods _method, string _url, byte[] _data, Dictionary<string, string> _headers, double _timeout)
		{
			Reset();

			count = 0;
			uri = new Uri(_url);
			method = _method;
			data = _data;
			headers = _headers;
			timeSec = _timeout;
		}

		public void SendRequest()
		{
			request = new HTTPRequest(uri, method, true, true, Callback);

			count++;
			// The timeout grows with each attempt. With timeSec 5, the first send allows 5 s, the
			// second 10 s and the third 15 s.
			var _timeout = TimeSpan.FromSeconds(timeSec * count);
			request.ConnectTimeout = _timeout;
			request.Timeout = _timeout;

			// headers must not be null, because foreach over null throws.
			foreach (var i in headers)
			{
				request.SetHeader(i.Key, i.Value);
			}
			if (data != null)
			{
				request.RawData = data;
			}
			request.Send();
		}

		void Callback(HTTPRequest req, HTTPResponse resp)
		{
			isDone = true;
			response = resp;
			// Every outcome gets a random pause of 1.5 to 3.0 s; the timeout cases below override
			// it to 0.
			interval = UnityEngine.Random.Range(1.5f, 3.0f);
			switch (req.State)
			{
				case HTTPRequestStates.Finished:
					if (GetStatus() == 200)
					{
						isSuccess = true;
					}
					else if (resp != null)
					{
						error = resp.Message;
					}
					break;
				case HTTPRequestStates.Error:
					error = req.Exception.Message;
					break;
				case HTTPRequestStates.Aborted:
					isAborted = true;
					break;
				case HTTPRequestStates.ConnectionTimedOut:
				case HTTPRequestStates.TimedOut:
					isTimedOut = true;
					interval = 0.0f;
					break;
			}
		}

		/// <summary>
		/// Valid only after SendRequest. Before that, or after Reset, request is null.
		/// </summary>
		public void Abort()
		{
			request.Abort();
		}

		public void RequestFinish()
		{
			if (OnRequestFinish != null)
			{
				OnRequestFinish(this);
			}
		}

		public void Reset()
		{
			isDone = false;
			isSuccess = false;
			isAborted = false;
			isTimedOut = false;
			interval = 0;
			response = null;
			request = null;
		}

		public string GetHeader(string key)
		{
			return response != null ? response.GetFirstHeaderValue(key) : null;
		}

		public int GetStatus()
		{
			return response != null ? response.StatusCode : 0;
		}

		/// <summary>
		/// When either retry flag is set, these requests are retried: an aborted one, one with no
		/// response (errors and timeouts), and any status other than 200. Only a 200 response
		/// returns false.
		/// </summary>
		public bool NeedRetry()
		{
			if (enableRetry == false &&
				autoRetry == false)
			{
				return false;
			}
			if (isAborted == true)
			{
				return true;
			}
			if (response == null)
			{
				return true;
			}
			return response.StatusCode != 200;
		}
	}
}
