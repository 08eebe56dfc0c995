/*
 * Shows a WebViewObject below a top margin scaled to screen height, with a callback that sends
 * Home and ignores its string argument. Open then loads the URL, makes the view visible and calls
 * TryShowLoading(false, true); Hide only clears visibility.
 */
using UnityEngine;

/// <summary>
/// WebView
/// </summary>
class InformationWebView {

	static System.Action<string> returnCallback = (string v)=>{
		Nordatro.SingletonMonoBehaviour<Nordatro.SceneManager>.Instance.SendEvent(Nordatro.SceneSendKey.Home);
	};

	/// <summary>
	/// WebViewオープン
	/// </summary>
	public static void Open(WebViewObject webViewObject, string url)
	{
		webViewObject.Init(returnCallback);

		// For a 1920-pixel-tall screen the ratio is 2 and the margin is 152 pixels; the int cast
		// drops any fraction.
		float screenRatio = (float)Screen.height / 960f;
		float headerPixel = (float)screenRatio * (float)76f;
		webViewObject.SetMargins(0, (int)headerPixel, 0, 0);
		webViewObject.LoadURL(url);

		webViewObject.SetVisibility(true);

		Nordatro.SceneFront.TryShowLoading(false, true);
	}

	public static void Hide(WebViewObject webViewObject) 
	{
		webViewObject.SetVisibility(false);
	}
}
