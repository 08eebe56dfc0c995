/*
 * Defines NodeCanvas tasks for the materia flow. ConditionEvent succeeds only when a custom event
 * carrying its key arrives. ConditionStandby reads manager state. MateriaActionTask registers a
 * back handler whenever an action starts.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Materia;

namespace Materia.Task
{
	[Category("Maken/Materia")]
	[EventReceiver("OnCustomEvent")]
	public class ConditionEvent: ConditionTask
	{
		public EventKey sendKey;

		protected override string info {
			get {
				return "[ " + sendKey + " ]";
			}
		}

		protected override bool OnCheck()
		{
			// Polling never passes this condition; it succeeds only through YieldReturn in
			// OnCustomEvent when the received key equals sendKey.
			return false;
		}

		public void OnCustomEvent(ParadoxNotion.EventData<EventKey> receivedEvent)
		{
			if (receivedEvent.value == this.sendKey) {
				YieldReturn(true);
			}
		}
	}

	[Category("Maken/Materia")]
	public class ConditionStandby: ConditionTask
	{
		protected override string info {
			get {
				return "Active？";
			}
		}

		protected override bool OnCheck()
		{
			// True only when the state is not standby and the scene is neither enabled nor
			// loading.
			if (MateriaManager.State.IsStandby) {
				return false;
			}
			else if (MateriaManager.Scene.IsEnable || MateriaManager.Scene.IsLoad) {
				return false;
			}
			return true;
		}
	}

	[Category("Maken/Materia")]
	public abstract class MateriaActionTask : ActionTask
	{
		protected override void OnExecute()
		{
			// Every derived action registers its own OnBack on execute, so the most recently
			// started action owns the menu's back button.
			MateriaManager.UI.Menu.SetBackAction(OnBack);
		}

		protected virtual void OnBack() {}
	}
}
