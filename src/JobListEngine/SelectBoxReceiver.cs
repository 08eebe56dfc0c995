/*
 * Clicking hides the filter selection box and applies whichever filter is centered in it.
 */
using UnityEngine;
using Nordatro;

namespace JobListEngine
{
	public class SelectBoxReceiver : MonoBehaviour
	{
		private void OnClick()
		{
			SingletonMonoBehaviour<JobListMaker>.Instance.SelectBoxEnable(false);
			SingletonMonoBehaviour<JobListMaker>.Instance.SelectCenter();
		}
	}
}
