/*
 * Passes only through events. OnCheck always returns false. A received event string equal to the
 * key's name, such as "Top", yields true and lets the transition run.
 */
using UnityEngine;
using NodeCanvas;
using SharedData;
using FormationEngine;



namespace CollectionEngine
{
	[Category("Collection")]
	[NodeCanvas.Task.EventListener("OnCustomEvent")]
	public class CollectionSceneCondition : ConditionTask
	{
		[SerializeField]
		public CollectionSceneManager.SceneSendKey sendKey;

		protected override string info
		{
			get
			{
				return "[" + sendKey.ToString() + "]";
			}
		}

		protected override bool OnCheck()
		{
			return false;
		}

		public void OnCustomEvent(string receivedEvent)
		{
			if (receivedEvent == sendKey.ToString())
			{
				YieldReturn(true);
			}
		}
	}
}
