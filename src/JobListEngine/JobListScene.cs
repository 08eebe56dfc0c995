/*
 * Tracks whether the job list scene is ready. LoadStart clears the flag and raises the manager's
 * startFlag, and LoadFinish ends global loading and sets the flag.
 */
using UnityEngine;
using Nordatro;

namespace JobListEngine
{
	public class JobListScene : SingletonMonoBehaviour<JobListScene>, Nordatro.ISceneRootEnable
	{
		[SerializeField]
		private bool isReady;

		public bool IsReady
		{
			get { return this.isReady; }
		}

		public void LoadStart()
		{
			this.isReady = false;
			SingletonMonoBehaviour<JobListSceneManager>.Instance.startFlag = true;
		}

		public void LoadFinish()
		{
			Nordatro.SceneManager.SetLoading(false);
			this.isReady = true;
		}

		public void SetEnable(bool value)
		{
			// Enabling does nothing here, while disabling clears both startFlag and readiness.
			if (!value)
			{
				SingletonMonoBehaviour<JobListSceneManager>.Instance.startFlag = value;
				this.isReady = value;
			}
		}
	}
}
