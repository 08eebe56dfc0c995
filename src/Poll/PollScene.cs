/*
 * Holds three load flags that the poll tasks read. Standby waits for IsLoad, Load waits for
 * IsEnable, and the standby condition checks both.
 */
using UnityEngine;
using Nordatro;

namespace Poll
{
	public class PollScene : MonoBehaviour, ISceneRootEnable
	{
		[SerializeField]
		private bool isLoad;
		[SerializeField]
		private bool isReady;
		[SerializeField]
		private bool isEnable;


		// Properties
		public bool IsLoad { get { return isLoad; } }
		public bool IsReady { get { return isReady; } }
		public bool IsEnable { get { return isEnable; } }


		public void LoadStart()
		{
			isLoad = true;
			isReady = false;
		}

		public void LoadFinish()
		{
			isReady = true;
		}

		public void SetEnable(bool value)
		{
			isEnable = value;
			// Disabling also clears both load flags.
			if (!value) {
				isLoad = false;
				isReady = false;
			}
		}
	}
}
