/*
 * Scene root hook: always ready, with no load work. Enabling or disabling the scene only sets the
 * manager's startFlag, which the standby actions watch.
 */
using Menu;
using UnityEngine;
using Nordatro;

namespace JobDetailEngine
{
	public class JobDetailScene : SingletonMonoBehaviour<JobDetailScene>, ISceneRootEnable
	{
    [SerializeField]
    private GameObject cameraObject;

		public bool IsReady
		{
			get { return true; }
		}

		public void LoadStart()
		{
		}

		public void SetEnable( bool value )
		{
			JobDetailSceneManager.Instance.startFlag = value;
		}
  }
}
