/*
 * Runs the advent event screen. Setup resets the reuse scroll and sizes it to the number of
 * advents. OpenArea sends the Area event to switch to the area screen.
 */
namespace WarRoom.UI
{
	using UnityEngine;

	/// <summary>
	/// 降臨イベント画面.
	/// </summary>
	public class UIAdvent : MonoBehaviour
	{
		#region 編集用フィールド

		[SerializeField]
		private Nordatro.ReuseScroll reuseScroll;
		#endregion

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		/// <summary>
		/// 降臨イベント情報を反映する.
		/// </summary>
		public void Setup()
		{
			var count = WarRoomManager.Data.Advents.Length;

			// The panel is initialised before Setup sizes the list to the advent count.
			this.reuseScroll.InitPanel();
			this.reuseScroll.Setup(count);
		}

		/// <summary>エリア画面を開く.</summary>
		public void OpenArea()
		{
			WarRoomManager.State.SendEvent(Task.EventKey.Area);
		}
	}
}
