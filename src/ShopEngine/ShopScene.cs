/*
 * Tracks the shop scene's load lifecycle as three flags. LoadStart sets loading and clears ready,
 * LoadFinish marks ready, and the enable flag decides when loading tasks may end.
 */
using UnityEngine;
using Nordatro;

namespace ShopEngine
{
	public class ShopScene : MonoBehaviour, ISceneRootEnable
	{
		[SerializeField] private bool isLoad;
		[SerializeField] private bool isReady;
		[SerializeField] private bool isEnable;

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

		/// <summary>
		/// Disabling also resets both load flags, so the next open starts a fresh load.
		/// </summary>
		public void SetEnable(bool value)
		{
			isEnable = value;
			if(!value)
			{
				isLoad = false;
				isReady = false;
			}
		}
	}
}
