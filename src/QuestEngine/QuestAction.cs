/*
 * Scene task that marks the quest scene as loading when it runs, then switches to that scene once
 * it reports ready.
 */
using UnityEngine;
using Nordatro;

namespace QuestEngine
{
	public class QuestAction : SceneActionTask
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<QuestScene>.Instance.LoadStart ();
		}

		protected override void OnUpdate ()
		{
			if (SingletonMonoBehaviour<QuestScene>.Instance.IsReady) {
				SwitchScene (SingletonMonoBehaviour<QuestScene>.Instance);
			}
		}
	}
}
