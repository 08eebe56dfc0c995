/*
 * Clicking shows the job list's filter selection box.
 */
using UnityEngine;
using Nordatro;

namespace JobListEngine
{
	public class JobListSelector : MonoBehaviour
	{
		private void OnClick()
		{
			SingletonMonoBehaviour<JobListMaker>.Instance.SelectBoxEnable(true);
		}
	}
}
