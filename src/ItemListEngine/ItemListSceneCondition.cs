/*
 * Condition task that passes only when a custom event arrives whose text equals its sendKey name,
 * for example "Sort" for the Sort key. OnCheck always returns false, so polling never passes it.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Variables;

namespace ItemListEngine
{
	[Category("ItemList")]
	[NodeCanvas.Task.EventListener(new string[] { "OnCustomEvent" })]
	public class ItemListSceneCondition : ConditionTask
	{
		[SerializeField]
		public ItemListSceneManager.SceneSendKey sendKey;
		
		protected override string info
		{
			get 
			{ 
				return "["+ sendKey.ToString() +"]";
			}
		}
		
		protected override bool OnCheck ()
		{
			return false;
		}

		public void OnCustomEvent(string receivedEvent)
		{
			if (receivedEvent == this.sendKey.ToString())
			{
				YieldReturn(true);
			}
		}
	}
}
