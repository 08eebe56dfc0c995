/*
 * On entry it tears the book down: the sort root is hidden, the scroll camera is stopped and the
 * weapons are destroyed. The state is then refreshed, the root and header are hidden and the
 * objects window is tweened closed. Each update then waits for the scene manager's startFlag and
 * sends Dataload, which starts the load and build again.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

using SharedData;
using FormationEngine;


namespace CollectionEngine
{
	[Category("Collection")]
	public class CollectionStandbyAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<CollectionMaker>.Instance.SortRootEnable(false);
			SingletonMonoBehaviour<CollectionMaker>.Instance.ScrollCameraActive(false);
			SingletonMonoBehaviour<CollectionMaker>.Instance.DestroyWeapons();
			SingletonMonoBehaviour<CollectionMaker>.Instance.Refresh();
			SingletonMonoBehaviour<CollectionMaker>.Instance.RootObjectEnable(false);
			SingletonMonoBehaviour<CollectionMaker>.Instance.HeaderObjectEnable(false);
			SingletonMonoBehaviour<CollectionMaker>.Instance.ObjectsWindowTween(false, () =>{});
		}

		protected override void OnUpdate()
		{
			if (SingletonMonoBehaviour<CollectionSceneManager>.Instance.startFlag)
			{
				SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent<CollectionSceneManager.SceneSendKey>(CollectionSceneManager.SceneSendKey.Dataload);
			}
		}

		protected override void OnStop()
		{
		}
	}
}
