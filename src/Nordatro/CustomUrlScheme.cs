using System;

namespace Nordatro
{
	/// <summary>
	/// Opens a serial code handed to the app through its URL scheme, e.g. "maken://serial?code=ABC".
	/// </summary>
	/// <remarks>
	/// The platform (or the host) puts the URL that opened the app in OpenedURL. Nothing happens until
	/// checking is enabled after login, so the code is never used before a session exists.
	/// </remarks>
	public class CustomUrlScheme : SingletonMonoBehaviour<CustomUrlScheme>
	{
		public static string OpenedURL = null;

		private bool enable = false;

		public void CheckEnable(bool value)
		{
			enable = value;
		}

		/// <summary>
		/// Takes the pending URL once; a URL without a code is dropped.
		/// </summary>
		public void CheckStart()
		{
			if (!enable || string.IsNullOrEmpty(OpenedURL)) return;

			var url = OpenedURL;
			OpenedURL = null;

			var code = SerialCode(url);
			if (string.IsNullOrEmpty(code)) return;

			ApiCall.UseSerialCode(code, result =>
			{
				if (!string.IsNullOrEmpty(result.error_reason))
				{
					SceneFront.TryShowConfirm(result.ErrorMessage());
				}
			});
		}

		private static string SerialCode(string url)
		{
			var query = url.IndexOf('?');
			if (query < 0) return null;
			foreach (var pair in url.Substring(query + 1).Split('&'))
			{
				var kv = pair.Split('=');
				if (kv.Length == 2 && kv[0] == "code") return Uri.UnescapeDataString(kv[1]);
			}
			return null;
		}
	}
}
