/*
 * Load flags for the lucky bag scene: LoadStart sets isLoad and clears isReady, LoadFinish sets
 * isReady, and SetEnable(false) clears both. LuckyBagAction waits on IsReady, ActionStandby on
 * IsLoad and ActionLoad on IsEnable.
 */
namespace LuckyBag
{
	using Nordatro;
	using UnityEngine;

	public class LuckyBagScene : MonoBehaviour, ISceneRootEnable
	{
		[SerializeField]
		private bool isLoad;
		[SerializeField]
		private bool isReady;
		[SerializeField]
		private bool isEnable;
		public bool IsLoad
		{
			get
			{
				return this.isLoad;
			}
		}

		public bool IsReady
		{
			get
			{
				return this.isReady;
			}
		}

		public bool IsEnable
		{
			get
			{
				return this.isEnable;
			}
		}

		public void LoadStart()
		{
			this.isLoad = true;
			this.isReady = false;
		}

		public void LoadFinish()
		{
			this.isReady = true;
		}

		public void SetEnable(bool value)
		{
			this.isEnable = value;
			if (!value)
			{
				this.isLoad = false;
				this.isReady = false;
			}
		}
	}
}
