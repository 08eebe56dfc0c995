/*
 * Scene task that starts the event quest scene's load on entry, polls IsReady on each update, and
 * switches to that scene once LoadFinish has marked it ready.
 */
using UnityEngine;

namespace EventQuestEngine
{
	/// <summary>
	/// EventQuestシーン用アクションタスク
	/// </summary>
	public class EventQuestAction : Nordatro.SceneActionTask
	{

		protected override void OnExecute ()
		{
			Nordatro.SingletonMonoBehaviour<EventQuestScene>.Instance.LoadStart();
		}

		protected override void OnUpdate ()
		{
			if(Nordatro.SingletonMonoBehaviour<EventQuestScene>.Instance.IsReady){
				SwitchScene(Nordatro.SingletonMonoBehaviour<EventQuestScene>.Instance);
			}
		}
	}
}
