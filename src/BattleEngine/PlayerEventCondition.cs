/*
 * Condition that passes only when a matching PlayerSendKey event arrives; OnCheck itself is always
 * false.
 */
using UnityEngine;
using ParadoxNotion.Design;
using NodeCanvas.Framework.Internal;
using NodeCanvas.Framework;

namespace BattleEngine
{
	[EventReceiver("OnCustomEvent")]
	[Category("Maken/Battle/Player")]
	public class PlayerEventCondition : ConditionTask
	{
		[SerializeField]
		public PlayerSendKey sendKey = PlayerSendKey.None;
		protected override string info
		{
			get { return "[" + sendKey.ToString() + "]"; }
		}
		protected override bool OnCheck()
		{
			return false;
		}
        /// <summary>
        /// Events from PlayerActionTask.SendEvent arrive here; a matching value reports true
        /// through YieldReturn, and other keys are ignored.
        /// </summary>
        public void OnCustomEvent(ParadoxNotion.EventData<PlayerSendKey> receivedEvent)
        {
            if (receivedEvent.value == sendKey)
            {
                YieldReturn(true);
            }
        }
    }
}
