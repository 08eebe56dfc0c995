/*
 * Common base for the chat tabs. Show creates the message scroll once inside the container,
 * activates the view and its tab, and fetches at once. Update then fetches again each time the
 * accumulated time passes reloadInterval. Subclasses supply FetchMessages and override only the
 * popup hooks they use; the others do nothing.
 */
using UnityEngine;


namespace ChatEngine
{
	public abstract class ViewBase : MonoBehaviour
	{
		[SerializeField] protected Tab tab;
		[SerializeField] UIWidget container;

		protected float timer;
		protected const float defaultReloadInterval = 30.0f;
		protected float _reloadInterval = defaultReloadInterval;
		public float reloadInterval
		{ 
			// Values under 1 second fall back to 30, so a reply with reload_interval 0 gives a
			// 30-second period.
			get{ return _reloadInterval < 1.0f ? defaultReloadInterval : _reloadInterval; }
			set { _reloadInterval = value;}
		}
		/// <summary>
		/// Null until the first fetch, so that fetch sends null. Each fetch sends the previous time
		/// before storing the new one.
		/// </summary>
		protected int? lastFetchTime;

		// ここからメッセージ
		protected ChatCameraScroll cameraScroll;

		public virtual void Show()
		{

			if (cameraScroll == null)
			{
				cameraScroll = Nordatro.SingletonMonoBehaviour<ChatScene>.Instance.CreateCameraScroll(container.gameObject);
				cameraScroll.SetSize(container.localSize);
				cameraScroll.SetCamera(Nordatro.SingletonMonoBehaviour<ChatScene>.Instance.camera);
			}
			gameObject.SetActive(true);
			tab.SetActive(true);
			FetchMessages();
		}

		public virtual void Hide()
		{
			gameObject.SetActive(false);
			tab.SetActive(false);
		}

		protected abstract void FetchMessages();


		// ここからメッセージ
		public virtual void ShowConfirmPopup(string message)
		{
		}

		public virtual void ShowCheerConfirmPopup(Model.Message message)
		{

		}

		public virtual void ShowMentionInputPopup(Model.Message message)
		{
		}

		public virtual void ShowMentionConfirmPopup(Model.Message message, string messageText)
		{
		}

		void Update()
		{
			timer += Time.deltaTime;

			// Update runs only while the view is active, so a hidden tab stops polling. With a
			// 30-second interval, the fetch fires on the first frame after 30 seconds.
			if (timer > reloadInterval)
			{
				FetchMessages();
				timer = 0f;
			}
		}

		public void DestroyChild()
		{
			if (cameraScroll != null)
			{
				cameraScroll.Destroy();
				// Only when a scroll exists, and set to 0 rather than null, so the next fetch
				// sends 0.
				lastFetchTime = 0;
			}
		}

		public void CleanUp()
		{
			if (cameraScroll != null)
			{
				cameraScroll.CleanUp();
			}
		}

	}
}
