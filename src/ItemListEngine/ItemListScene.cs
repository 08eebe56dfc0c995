/*
 * Holds the ready flag for the item-list scene. LoadStart clears it and raises the manager's
 * startFlag, while LoadFinish ends the loading display and sets it.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	public class ItemListScene : SingletonMonoBehaviour<ItemListScene>, Nordatro.ISceneRootEnable
	{
		[SerializeField]
		bool isReady = false;

		public bool IsReady { get { return this.isReady; } }

		public void LoadStart()
		{
			this.isReady = false;
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.startFlag = true;
		}

		public void LoadFinish()
		{
			Nordatro.SceneManager.SetLoading(false);
			this.isReady = true;
		}

		public void SetEnable(bool value)
		{
			// Only disabling acts, clearing both startFlag and isReady; SetEnable(true) changes
			// nothing.
			if (!value)
			{
				SingletonMonoBehaviour<ItemListSceneManager>.Instance.startFlag = value;
				this.isReady = value;
			}
		}
	}
}
