using UnityEngine;

namespace Nordatro
{
	/// <summary>
	/// The device's local notifications (repair done, recovery, ...) that the server hands out with
	/// a time, and the push options the notification side reads from the player prefs.
	/// </summary>
	public static class Notification
	{
		/// <summary>
		/// Hands the notification to the device (LocalNotification): a canceled one is withdrawn,
		/// any other is sent to show at its timestamp (seconds from now, at least 0).
		/// </summary>
		public static void Add(Model.Notification notification)
		{
			if (notification == null) return;

			if (notification.canceled)
			{
				LocalNotification.Cancel(notification.gcm_id);
				return;
			}

			var interval = System.Math.Max(0, notification.timestamp - System.DateTime.Now.UnixTime());
			LocalNotification.Send(notification.gcm_id, notification.body, notification.large_icon, notification.title, notification.ticker, notification.sound, notification.vibrate, notification.summary, interval);
		}

		/// <summary>
		/// オプション設定をプレイヤーデータへコピー: the push options kept in GameData, for the
		/// notification side that reads only the player prefs.
		/// </summary>
		public static void OptionCopyPrefs()
		{
			PlayerPrefs.SetInt("NotificationSound", (int)GameData.Notification);
			PlayerPrefs.SetInt("PushAll", GameData.PushAll ? 1 : 0);
			PlayerPrefs.SetInt("PushPvP", GameData.PushPvP ? 1 : 0);
			PlayerPrefs.SetInt("PushGuildChat", GameData.PushGuildChat ? 1 : 0);
			PlayerPrefs.SetInt("PushGuildInvite", GameData.PushGuildInvite ? 1 : 0);
			PlayerPrefs.SetInt("PushNews", GameData.PushNews ? 1 : 0);
			PlayerPrefs.SetInt("PushEtc", GameData.PushEtc ? 1 : 0);
			PlayerPrefs.SetInt("PushMission", GameData.PushMission ? 1 : 0);
			PlayerPrefs.SetInt("PushRepair", GameData.PushRepair ? 1 : 0);
			PlayerPrefs.SetInt("PushRecovery", GameData.PushRecovery ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
