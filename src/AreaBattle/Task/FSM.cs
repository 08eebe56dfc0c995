/*
 * Shared node types for the area battle state machine. The base action adds coroutine helpers that
 * finish scene loading and fade out the white mask. ConditionEvent passes only when a custom event
 * carries its key. ConditionActive passes when the machine is not on standby and the scene is
 * neither enabled nor loading.
 */
using System.Collections;
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using Nordatro;

namespace AreaBattle.Task
{
	[Category("Maken/AreaBattle")]
	public abstract class AreaBattleActionTask : ActionTask
	{
		protected IEnumerator LoadFinish()
		{
			AreaBattleManager.Scene.LoadFinish();
			while (!AreaBattleManager.Scene.IsEnable) yield return null;
		}

		/// <summary>
		/// Does nothing unless the UI is in receiver state; otherwise it waits for the 0.4 second
		/// fade callback before leaving that state.
		/// </summary>
		protected IEnumerator WhiteOutReverse()
		{
			if (AreaBattleManager.UI.IsReceiver)
			{
				bool isTween = true;
				AreaBattleManager.UI.WhiteMask.FadeOut(0.4f, () => isTween = false);
				while (isTween) yield return null;
				AreaBattleManager.UI.SetReceiver(false, -1);
			}
		}
	}

	[Category("Maken/AreaBattle")]
	[EventReceiver("OnCustomEvent")]
	public class ConditionEvent : ConditionTask
	{
		public EventKey sendKey;

		protected override string info
		{
			get
			{
				return "[ " + this.sendKey.ToString() + " ]";
			}
		}

		protected override bool OnCheck()
		{
			// Always false, so this condition passes only through YieldReturn(true) in
			// OnCustomEvent.
			return false;
		}

		public void OnCustomEvent(EventData<EventKey> receivedEvent)
		{
			if (receivedEvent.value == this.sendKey)
			{
				this.YieldReturn(true);
			}
		}
	}

	[Category("Maken/AreaBattle")]
	public class ConditionActive : ConditionTask
	{
		protected override string info
		{
			get
			{
				return "Active？";
			}
		}

		protected override bool OnCheck()
		{
			if (AreaBattleManager.FSM.IsStandby) return false;
			// Example: when the scene is enabled, or still loading, the result is false.
			return !(AreaBattleManager.Scene.IsEnable || AreaBattleManager.Scene.IsLoad);
		}
	}
}
