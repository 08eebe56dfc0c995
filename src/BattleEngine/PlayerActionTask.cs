/*
 * Base class for player action tasks: it caches the agent's PlayerState at init and sends
 * PlayerSendKey events that PlayerEventCondition listens for.
 */
using UnityEngine;
using UnityTimer = UnityEngine.Timer;
using DG.Tweening;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using BattleEngine.UI;

namespace BattleEngine
{
	[Category("Maken/Battle/Player")]
	public abstract class PlayerActionTask : ActionTask
	{
		protected PlayerState state;
		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<PlayerState>();
			return null;
		}
		/// <summary>
		/// Wraps the key in EventData with a null sender, and PlayerEventCondition compares the
		/// received value.
		/// </summary>
		protected void SendEvent(PlayerSendKey key)
		{
			SendEvent(new ParadoxNotion.EventData<PlayerSendKey>(null, key));
		}
	}
}
