/*
 * A condition that never passes on a normal check. It passes only through YieldReturn, when a
 * custom event arrives whose text equals the name of sendKey, which is the form that SendEvent
 * builds from EventKey values.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using LegacyNodeCanvas;

	[Category("BattleEngine/Enemy")]
	[LegacyNodeCanvas.Task.EventListener(new string[] { "OnCustomEvent" })]
	public class ConditionEvent : ConditionTask
	{
		[SerializeField]
		public EventKey sendKey;

		protected override string info
		{
			get { return "[" + sendKey.ToString() + "]"; }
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
