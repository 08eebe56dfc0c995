/*
 * Tracks three scene flags read by the tasks. LoadStart marks loading and clears ready, and
 * LoadFinish marks ready. Disabling the scene clears both load flags, returning it to the unloaded
 * state.
 */
using Nordatro;
using UnityEngine;

namespace Present
{
	public class PresentScene : MonoBehaviour, ISceneRootEnable
	{
		[SerializeField] bool isLoad;
		[SerializeField] bool isReady;
		[SerializeField] bool isEnable;

		public bool IsLoad { get { return this.isLoad; } }
		public bool IsReady { get { return this.isReady; } }
		public bool IsEnable { get { return this.isEnable; } }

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
			if (!value)
			{
				isLoad = false;
				isReady = false;
			}
		}
	}
}
