/*
 * Tracks load progress with flags: LoadStart marks loading as begun but not ready, LoadFinish
 * marks it ready, and disabling the scene clears both.
 */
using UnityEngine;
using Nordatro;

namespace Blacksmith
{
	public class BlacksmithScene : MonoBehaviour, ISceneRootEnable
	{
		[SerializeField] private bool isLoad;
		[SerializeField] private bool isReady;
		[SerializeField] private bool isEnable;

		public bool IsLoad { get{ return isLoad; } }

		public bool IsReady { get{ return isReady; } }

		public bool IsEnable { get{ return isEnable; } }

		public void LoadStart()
		{
			isLoad  = true;
			isReady = false;
		}

		public void LoadFinish()
		{
			isReady = true;
		}

		public void SetEnable(bool value)
		{
			isEnable = value;
			if(!value) {
				isLoad  = false;
				isReady = false;
			}
		}
	}
}
