/*
 * Clicking re-sorts the job list by this button's sort type, keeping the current filter, then
 * returns the scene to Top.
 */
using UnityEngine;
using Nordatro;

namespace JobListEngine
{
	public class JobListSortButton : MonoBehaviour
	{
		[SerializeField]
		private Menu.JobSort.SortType sortType;

		private void OnClick()
		{
			SingletonMonoBehaviour<JobListMaker>.Instance.Sort(SingletonMonoBehaviour<JobListMaker>.Instance.SelectedFilterType, this.sortType);
			SingletonMonoBehaviour<JobListSceneManager>.Instance.SendEvent(JobListSceneManager.SceneSendKey.Top);
		}
	}
}
