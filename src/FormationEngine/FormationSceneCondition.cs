/*
 * NodeCanvas condition whose normal check always fails. It succeeds through YieldReturn when an
 * OnCustomEvent arrives whose name equals sendKey's enum name, and info shows that key in
 * brackets.
 */
using UnityEngine;
using NodeCanvas;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	[NodeCanvas.Task.EventListener("OnCustomEvent")]
	public class FormationSceneCondition : ConditionTask
	{
		[SerializeField] public  FormationSceneManager.SceneSendKey sendKey;
		protected override string info
		{
			get
			{
				return "[" + sendKey.ToString() + "]";
			}
		}

		protected override bool OnCheck ()
		{
			return false;
		}
		public void OnCustomEvent(string receivedEvent)
		{
			if(receivedEvent == sendKey.ToString())
			{
				YieldReturn(true);
			}
		}
	}
}
