/*
 * Clicking a job slot passes its job to the job detail screen and starts it, only when that scene
 * exists and is in Standby.
 */
using UnityEngine;
using Nordatro;

namespace JobListEngine
{
	public class JobSelect : MonoBehaviour
	{
		public ClientJob job;

		private void OnClick()
		{
			var sceneManager = SingletonMonoBehaviour<JobDetailEngine.JobDetailSceneManager>.DoesInstanceExist();
			if(sceneManager && sceneManager.CurrentStateName == "Standby")
			{
				JobDetailEngine.JobDetailMaker.Instance.SetJob(job);
				JobDetailEngine.JobDetailSceneManager.Instance.startFlag = true;
			}
		}
	}
}
