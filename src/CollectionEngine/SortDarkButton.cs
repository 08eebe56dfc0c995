/*
 * Sets the header label to the configured title and returns to Top. It then filters the book with
 * element id 5, resetting the camera when the filter is done.
 */
using UnityEngine;
using BattleEngine;
using Nordatro;
using SharedData;
using GuildEngine;

namespace CollectionEngine
{
	public class SortDarkButton : MonoBehaviour
	{
		[SerializeField]
		private UILabel headerLabel;
		[SerializeField]
		private string labelTitle;

		void OnClick()
		{
			headerLabel.text = labelTitle;
			Nordatro.SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent<CollectionSceneManager.SceneSendKey>(CollectionSceneManager.SceneSendKey.Top);
			Nordatro.SingletonMonoBehaviour<CollectionMaker>.Instance.Filtering(5);
		}
	}
}
