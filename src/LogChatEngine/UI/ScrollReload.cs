/*
 * Pull-to-refresh: dragging the content below -40 requests one reload of the current chat and
 * shows this type's loading animation if the reload starts; rising above -10 re-arms it.
 */
namespace LogChatEngine.UI
{
	using Nordatro;
	using UnityEngine;

	public class ScrollReload : MonoBehaviour
	{
		[SerializeField]
		private ChatType type;
		private Transform _transform;
		private bool isReload;

		private void Awake()
		{
			this._transform = base.transform;
		}

		private void Update()
		{
			if (!this.isReload && this._transform.localPosition.y < -40f)
			{
				this.isReload = true;
				if (SingletonMonoBehaviour<ChatManager>.Instance.CurrentReload())
				{
					ChatManager.UI.SetLoading(this.type, true);
				}
			}
			if (this.isReload && -10f < this._transform.localPosition.y)
			{
				this.isReload = false;
			}
		}
	}
}
