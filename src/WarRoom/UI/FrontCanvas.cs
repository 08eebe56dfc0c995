/*
 * Holds the quest-preparation canvas and exposes its accident, item-confirm, event-unlock and
 * stamp-list panels through read-only properties. SetActive switches the canvas together with its
 * UI camera. EnableReceiver switches the receiver object on its own.
 */
namespace WarRoom.UI
{
	using UnityEngine;

	/// <summary>
	/// クエスト準備用のUI.
	/// </summary>
	public class FrontCanvas : MonoBehaviour
	{
		#region 公開用変数

		[SerializeField]
		private GameObject uiCamera;

		[SerializeField]
		private GameObject receiver;

		[SerializeField]
		private Accident accident;

		[SerializeField]
		private EventQuestEngine.UI.ItemConfirm itemConfirm;

		[SerializeField]
		private EventQuestEngine.UI.EventUnlock eventUnlock;

		[SerializeField]
		private StampList stampList;

		#endregion

		#region プロパティ

		public Accident Accident
		{
			get
			{
				return this.accident;
			}
		}

		public EventQuestEngine.UI.ItemConfirm ItemConfirm
		{
			get
			{
				return this.itemConfirm;
			}
		}

		public EventQuestEngine.UI.EventUnlock EventUnlock
		{
			get
			{
				return this.eventUnlock;
			}
		}

		public StampList StampList
		{
			get
			{
				return this.stampList;
			}
		}

		#endregion

		public void SetActive(bool value)
		{
			// The camera is toggled in the same call as the canvas, so the two are switched on and
			// off together.
			this.uiCamera.SetActive(value);
			this.gameObject.SetActive(value);
		}

		public void EnableReceiver(bool value)
		{
			// The receiver is separate from the canvas, so it can be switched without hiding the
			// canvas.
			this.receiver.SetActive(value);
		}
	}
}
