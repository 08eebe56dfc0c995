/*
 * A condition that succeeds only when a custom event arrives whose key equals sendKey.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace OptionEngine
{
	/// <summary>
	/// イベント受信。
	/// </summary>
	[ParadoxNotion.Design.Category("Maken/Option")]
	[NodeCanvas.Framework.Task.EventReceiverAttribute(new string[]
	{
		"OnCustomEvent"
	})]
	public class ConditionEvent : ConditionTask
	{
		public EventKey sendKey;

		protected override string info
		{
			get
			{
				return $"[ {sendKey} ]";
			}
		}

		protected override bool OnCheck()
		{
			// Polling never succeeds. The only way to pass is YieldReturn(true) from
			// OnCustomEvent.
			return false;
		}

		public void OnCustomEvent(ParadoxNotion.EventData<EventKey> receivedEvent)
		{
			if (receivedEvent.value == sendKey)
			{
				YieldReturn(true);
			}
		}
	}
}
