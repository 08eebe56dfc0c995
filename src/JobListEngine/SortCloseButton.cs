/*
 * Closing the sort view re-sorts by Id under the current filter, then sends the scene back to Top.
 */
using UnityEngine;
using Nordatro;

namespace JobListEngine
{
	public class SortCloseButton : MonoBehaviour
	{
		private void OnClick()
		{
			SingletonMonoBehaviour<JobListMaker>.Instance.Sort(SingletonMonoBehaviour<JobListMaker>.Instance.SelectedFilterType, Menu.JobSort.SortType.Id);
			SingletonMonoBehaviour<JobListSceneManager>.Instance.SendEvent(JobListSceneManager.SceneSendKey.Top);
		}
	}
}
