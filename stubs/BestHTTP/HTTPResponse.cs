// Stands in for BestHTTP's HTTPResponse: status, headers and body of a finished request.
using System;
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
	public class HTTPResponse
	{
		readonly Dictionary<string, List<string>> headers;
		List<byte[]> fragments;

		internal HTTPResponse(int statusCode, string message, Dictionary<string, List<string>> headers, byte[] data, int fragmentSize, bool streamed)
		{
			StatusCode = statusCode;
			Message = message;
			this.headers = headers;
			Data = data;
			IsStreamed = streamed;
			IsStreamingFinished = streamed;
			if (streamed)
			{
				// The whole body has arrived; it is handed over in fragments of the asked size.
				fragments = new List<byte[]>();
				int size = Math.Max(1, fragmentSize);
				for (int i = 0; i < data.Length; i += size)
				{
					fragments.Add(data.AsSpan(i, Math.Min(size, data.Length - i)).ToArray());
				}
			}
		}

		public int StatusCode { get; private set; }
		public string Message { get; private set; }
		public byte[] Data { get; private set; }
		public bool IsStreamed { get; private set; }
		public bool IsStreamingFinished { get; private set; }

		public bool IsSuccess { get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; } }

		public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }

		/// <summary>Header names are matched without regard to case.</summary>
		public string GetFirstHeaderValue(string name)
		{
			List<string> values;
			return headers != null && headers.TryGetValue(name, out values) && values.Count > 0 ? values[0] : null;
		}

		/// <summary>The fragments not handed over yet, then null.</summary>
		public List<byte[]> GetStreamedFragments()
		{
			var result = fragments;
			fragments = null;
			return result;
		}
	}
}
