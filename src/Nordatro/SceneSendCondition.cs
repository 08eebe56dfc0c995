/*
 * Event-driven condition. OnCheck never passes on its own; the condition becomes true only when a
 * custom event arrives whose string equals sendKey's enum name, as sent by SceneManager.SendEvent.
 */
using LegacyNodeCanvas;

namespace Nordatro
{
	[Category("SceneManager")]
	[EventListener("OnCustomEvent")]
	public class SceneSendCondition : ConditionTask
	{
	    [UnityEngine.SerializeField]
	    public SceneSendKey sendKey;

		protected override string info
		{
			get
			{
				return "["+sendKey.ToString()+"]";
			}
		}

		protected override bool OnCheck()
		{
			return false;
		}

		public void OnCustomEvent(string receivedEvent)
		{
			if(receivedEvent==sendKey.ToString())
			{
				YieldReturn(true);
			}
		}
	}
}
