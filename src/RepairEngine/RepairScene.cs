/*
 * Tracks readiness of the repair scene. LoadStart clears the ready flag and raises the manager's
 * start flag. LoadFinish hides loading and marks ready. Disabling the scene clears both flags and
 * refreshes RepairMaker, while enabling does nothing.
 */
using UnityEngine;
using Nordatro;
using Menu;
using MenuModel;

namespace RepairEngine
{
	public class RepairScene : SingletonMonoBehaviour<RepairScene>, ISceneRootEnable
	{
		
		[SerializeField] bool isReady;

		public bool IsReady { get { return isReady; } }

		public void LoadStart()
		{
			isReady = false;
			RepairSceneManager.Instance.startFlag = true;
		}
		
		public void LoadFinish()
		{
			SceneManager.SetLoading (false);
			isReady = true;
		}
		
		/// <summary>
		/// Only false has an effect: it resets readiness and the start flag and refreshes the
		/// maker's list.
		/// </summary>
		public void SetEnable (bool value)
		{
			if (value)
			{

				return;
			}			
			isReady = value;
			RepairSceneManager.Instance.startFlag = value;
			RepairMaker.Instance.Refresh();
	
		}
	}
}
