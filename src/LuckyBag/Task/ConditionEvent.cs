/*
 * Event condition: polling always returns false, so it succeeds only through YieldReturn(true)
 * when a custom event whose key equals sendKey arrives.
 */
namespace LuckyBag.Task
{
	using NodeCanvas.Framework;
	using ParadoxNotion;
	using ParadoxNotion.Design;

	[Category("Maken/LuckyBag"), EventReceiver("OnCustomEvent")]
	public class ConditionEvent : ConditionTask
	{
		public EventKey sendKey;
		protected override string info
		{
			get
			{
				return "[ " + this.sendKey + " ]";
			}
		}

		protected override bool OnCheck()
		{
			return false;
		}

		public void OnCustomEvent(EventData<EventKey> receivedEvent)
		{
			if (receivedEvent.value == this.sendKey)
			{
				base.YieldReturn(true);
			}
		}
	}
}
