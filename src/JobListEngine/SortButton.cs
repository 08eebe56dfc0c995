/*
 * Clicking sends the Sort event to the job list scene manager.
 */
using UnityEngine;
using Nordatro;

namespace JobListEngine
{
	public class SortButton : MonoBehaviour
	{
		private void OnClick()
		{
			SingletonMonoBehaviour<JobListSceneManager>.Instance.SendEvent(JobListSceneManager.SceneSendKey.Sort);
		}
	}
}
