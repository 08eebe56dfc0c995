// Stands in for BestHTTP's HTTPRequest: sends the request for real through HttpClient and calls back on the Unity frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Org.BouncyCastle.Crypto.Tls;

namespace BestHTTP
{
	public class HTTPRequest : IEnumerator
	{
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseCookies = false })
		{
			Timeout = System.Threading.Timeout.InfiniteTimeSpan
		};

		readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		CancellationTokenSource abort;

		public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, true, false, null) { }

		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, true, false, callback) { }

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback) : this(uri, methodType, true, false, callback) { }

		public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, bool disableCache, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			IsKeepAlive = isKeepAlive;
			DisableCache = disableCache;
			Callback = callback;
			IsCookiesEnabled = true;
			StreamFragmentSize = 4 * 1024;
			ConnectTimeout = TimeSpan.FromSeconds(20);
			Timeout = TimeSpan.FromSeconds(60);
		}

		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; set; }
		public byte[] RawData { get; set; }
		public bool IsKeepAlive { get; set; }
		public bool DisableCache { get; set; }
		public bool DisableRetry { get; set; }
		public bool IsCookiesEnabled { get; set; }
		public bool UseStreaming { get; set; }
		public int StreamFragmentSize { get; set; }
		public bool UseAlternateSSL { get; set; }
		/// <summary>Kept for the caller; the platform's own TLS check is what runs here.</summary>
		public ICertificateVerifyer CustomCertificateVerifyer { get; set; }
		/// <summary>Time to get connected; it is spent out of the same budget as Timeout.</summary>
		public TimeSpan ConnectTimeout { get; set; }
		/// <summary>Time for the whole exchange; when it runs out the request ends as TimedOut.</summary>
		public TimeSpan Timeout { get; set; }
		public OnRequestFinishedDelegate Callback { get; set; }
		public OnDownloadProgressDelegate OnProgress { get; set; }

		public HTTPRequestStates State { get; private set; }
		public Exception Exception { get; private set; }
		public HTTPResponse Response { get; private set; }

		public void SetHeader(string name, string value)
		{
			headers[name] = value;
		}

		/// <summary>
		/// Starts the exchange on a worker; its end (Finished, Error, Aborted or TimedOut) is handed
		/// to Callback in a later frame's Update, never on the worker.
		/// </summary>
		public HTTPRequest Send()
		{
			State = HTTPRequestStates.Queued;
			Exception = null;
			Response = null;
			abort = new CancellationTokenSource();
			HTTPDispatcher.Ensure();
			var token = abort.Token;
			Task.Run(() => Run(token));
			return this;
		}

		/// <summary>The request reads as Aborted at once; its callback still comes on the frame loop.</summary>
		public void Abort()
		{
			if (abort == null || State >= HTTPRequestStates.Finished) return;
			State = HTTPRequestStates.Aborted;
			abort.Cancel();
		}

		async Task Run(CancellationToken aborted)
		{
			HTTPResponse response = null;
			Exception error = null;
			var state = HTTPRequestStates.Finished;
			var limit = Timeout > TimeSpan.Zero ? Timeout : System.Threading.Timeout.InfiniteTimeSpan;
			using (var timeout = new CancellationTokenSource(limit))
			using (var both = CancellationTokenSource.CreateLinkedTokenSource(aborted, timeout.Token))
			{
				try
				{
					using (var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri))
					{
						if (RawData != null) message.Content = new ByteArrayContent(RawData);
						foreach (var header in headers)
						{
							// Content headers (Content-Type ...) go on the body; without a body they are dropped.
							if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
								message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
						}
						if (!IsKeepAlive) message.Headers.ConnectionClose = true;
						using (var answer = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, both.Token).ConfigureAwait(false))
						{
							var data = await ReadBody(answer.Content, both.Token).ConfigureAwait(false);
							var received = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
							foreach (var header in answer.Headers.NonValidated) AddHeader(received, header.Key, header.Value);
							foreach (var header in answer.Content.Headers.NonValidated) AddHeader(received, header.Key, header.Value);
							response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase, received, data, StreamFragmentSize, UseStreaming);
						}
					}
				}
				catch (OperationCanceledException) when (aborted.IsCancellationRequested)
				{
					state = HTTPRequestStates.Aborted;
				}
				catch (OperationCanceledException) when (timeout.IsCancellationRequested)
				{
					state = HTTPRequestStates.TimedOut;
				}
				catch (Exception ex)
				{
					state = HTTPRequestStates.Error;
					error = ex is HttpRequestException && ex.InnerException != null ? ex.InnerException : ex;
				}
			}
			HTTPDispatcher.Enqueue(() => Finish(state, response, error));
		}

		/// <summary>Reads the body, reporting to OnProgress on the frame loop as it arrives.</summary>
		async Task<byte[]> ReadBody(HttpContent content, CancellationToken token)
		{
			int length = (int)(content.Headers.ContentLength ?? -1);
			var body = new System.IO.MemoryStream();
			var buffer = new byte[64 * 1024];
			using (var stream = await content.ReadAsStreamAsync(token).ConfigureAwait(false))
			{
				int read;
				while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, token).ConfigureAwait(false)) > 0)
				{
					body.Write(buffer, 0, read);
					int downloaded = (int)body.Length;
					if (OnProgress != null) HTTPDispatcher.Enqueue(() => { if (State < HTTPRequestStates.Finished && OnProgress != null) OnProgress(this, downloaded, length); });
				}
			}
			return body.ToArray();
		}

		static void AddHeader(Dictionary<string, List<string>> headers, string name, System.Net.Http.Headers.HeaderStringValues values)
		{
			List<string> list;
			if (!headers.TryGetValue(name, out list)) headers[name] = list = new List<string>();
			foreach (var value in values) list.Add(value);
		}

		/// <summary>Runs on the frame loop: a last progress with the whole length, then the callback.</summary>
		void Finish(HTTPRequestStates state, HTTPResponse response, Exception error)
		{
			if (State == HTTPRequestStates.Aborted)
			{
				state = HTTPRequestStates.Aborted;
				response = null;
			}
			Response = response;
			Exception = error;
			State = state;
			if (OnProgress != null && response != null && response.Data != null)
			{
				OnProgress(this, response.Data.Length, response.Data.Length);
			}
			if (Callback != null) Callback(this, response);
		}

		/// <summary>True while the request is still under way, as a coroutine would see it.</summary>
		public bool MoveNext()
		{
			return State < HTTPRequestStates.Finished;
		}

		public object Current { get { return null; } }

		void IEnumerator.Reset() { }
	}
}
