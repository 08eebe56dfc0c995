/*
 * Maintenance screen that shows a message in its label; Start uses the static ErrorMessage, and a
 * null or empty message keeps the current text.
 */
namespace MaintenanceEngine
{
	using Nordatro;
	using UnityEngine;

	public class MaintenanceScene : SingletonMonoBehaviour<MaintenanceScene>
	{
		public static string ErrorMessage;
		[SerializeField]
		private UILabel messageLabel;
		private void Start()
		{
			this.UpdateMessage(MaintenanceScene.ErrorMessage);
		}

		public void UpdateMessage(string message)
		{
			if (message != null && message != string.Empty)
			{
				this.messageLabel.text = message;
			}
		}
	}
}
