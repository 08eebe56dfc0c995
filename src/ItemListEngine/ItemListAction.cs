/*
 * OnExecute starts loading ItemListScene, and OnUpdate polls IsReady each frame. The scene is
 * switched once ItemListScene.LoadFinish has set that flag.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	[NodeCanvas.Category("SceneManager")]
	public class ItemListAction : Nordatro.SceneActionTask
	{
		protected override void OnExecute () 
		{
			SingletonMonoBehaviour<ItemListScene>.Instance.LoadStart();
		}
		protected override void OnUpdate () 
		{
			if (SingletonMonoBehaviour<ItemListScene>.Instance.IsReady)
			{
				SwitchScene(SingletonMonoBehaviour<ItemListScene>.Instance);
			}
		}
	}
}
