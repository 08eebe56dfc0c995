/*
 * Sends and cancels Android local notifications by calling a Java class, creating a new Java
 * object on every call; gcm_id names the notification to cancel.
 */
using UnityEngine;

public class LocalNotification
{
	private const string JavaObjectName = "codes.grimoire.unity_gcm.GcmLocal";

	public static void Send(int gcm_id, string message, string large_icon = null, string title = null, string ticker = null, string sound = null, string vibrate = null, string summary = null, int interval = 0)
	{
		// The Java method takes message fourth, after large_icon and title, not in this method's
		// parameter order.
		var cls = new AndroidJavaObject(JavaObjectName);
		if (cls != null)
			cls.Call("sendNotification", new object[]{gcm_id, large_icon, title, message, ticker, sound, vibrate, summary, interval});
	}

	public static void Cancel(int gcm_id)
	{
		var cls = new AndroidJavaObject(JavaObjectName);
		if (cls != null)
			cls.Call("cancelNotification", new object[]{gcm_id});
	}
}
