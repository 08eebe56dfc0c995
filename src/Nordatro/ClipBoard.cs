using UnityEngine;

namespace Nordatro
{
	/// <summary>
	/// クリップボード: puts text on the Android clipboard through the current activity's
	/// ClipboardManager.
	/// </summary>
	public static class ClipBoard
	{
		public static void Copy(string text)
		{
			using (var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
			using (var clipboard = activity.Call<AndroidJavaObject>("getSystemService", "clipboard"))
			using (var clipData = new AndroidJavaClass("android.content.ClipData"))
			using (var clip = clipData.CallStatic<AndroidJavaObject>("newPlainText", "text", text))
			{
				clipboard.Call("setPrimaryClip", clip);
			}
		}
	}
}
