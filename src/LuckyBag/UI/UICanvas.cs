/*
 * Lucky bag overlay that toggles its topic path and back button, and sends the Home scene event
 * when back is pressed.
 */
namespace LuckyBag.UI
{
	using Nordatro;
	using UnityEngine;

	public class UICanvas : MonoBehaviour
	{
		[SerializeField]
		private GameObject topicPath;
		[SerializeField]
		private GameObject backButton;
		public void ActiveTopicPath(bool value)
		{
			this.topicPath.SetActive(value);
		}

		public void ActiveBackButton(bool value)
		{
			this.backButton.SetActive(value);
		}

		public void OnBack()
		{
			SceneManager.TrySendEvent(SceneSendKey.Home);
		}
	}
}
