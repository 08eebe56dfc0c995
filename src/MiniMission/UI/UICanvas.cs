/*
 * Header canvas of the mission screen. Activating it restores the saved list filter and its label.
 * OnBack sends the Home event only while the state is Show. OnNextFilter cycles the filter through
 * All, Once, Daily, Weekly, Monthly and Limited and back to All, then saves the filter and
 * rebuilds the list.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Nordatro.Sort;

namespace MiniMission.UI
{
	public class UICanvas : MonoBehaviour
	{
		[SerializeField] private GameObject uiCamera = null;
		[SerializeField] private Image sortLabel = null;
		[SerializeField] private Sprite[] sortSprites = null;

		public void SetActive(bool value)
		{
			uiCamera.SetActive(value);
			gameObject.SetActive(value);

			if (value)
			{
				var sort = MiniMissionManager.Data.Sort;

				sort.filter = GameData.MiniMissionSort;

				SetSortLabel(sort.filter);
			}
		}

		public void OnBack()
		{
			if (MiniMissionManager.State.IsShow)
				SceneManager.TrySendEvent(SceneSendKey.Home);
		}

		public void OnNextFilter()
		{
			var sort = MiniMissionManager.Data.Sort;

			switch (sort.filter)
			{
				case MiniMissionSort.Filter.All: sort.filter = MiniMissionSort.Filter.Once; break;
				case MiniMissionSort.Filter.Once: sort.filter = MiniMissionSort.Filter.Daily; break;
				case MiniMissionSort.Filter.Daily: sort.filter = MiniMissionSort.Filter.Weekly; break;
				case MiniMissionSort.Filter.Weekly: sort.filter = MiniMissionSort.Filter.Monthly; break;
				case MiniMissionSort.Filter.Monthly: sort.filter = MiniMissionSort.Filter.Limited; break;
				case MiniMissionSort.Filter.Limited: sort.filter = MiniMissionSort.Filter.All; break;
			}

			GameData.MiniMissionSort = sort.filter;

			SetSortLabel(sort.filter);

			MiniMissionManager.Scroll.Setup();
		}

		private void SetSortLabel(MiniMissionSort.Filter filter)
		{
			// The filter's numeric value indexes sortSprites; the clamp makes an out-of-range
			// value show the first or last sprite instead of throwing.
			int index = Mathf.Clamp((int)filter, 0, sortSprites.Length - 1);
			sortLabel.sprite = sortSprites[index];
			sortLabel.SetNativeSize();
		}
	}
}
