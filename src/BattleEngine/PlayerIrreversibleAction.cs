/*
 * Handles a player that can no longer fight: it logs the down, marks the partner UI down, then
 * steps a coroutine chosen by role once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityTimer = UnityEngine.Timer;

namespace BattleEngine
{
	public class PlayerIrreversibleAction : PlayerActionTask
	{
		private IEnumerator enumerator;
		protected override string info
		{
			get { return "Irreversible"; }
		}
		protected override void OnExecute()
		{
			BattleManager.Data.Logger.DownCountUp();
            bool isFinal = state.Player.Data.Weapon.Data.LpEmpty;
            state.Player.UIPartner.SetDown(true, isFinal);
            if (state.Player.Data.Roll.IsMain())
            {
                enumerator = MainDown();
            }
            else
            {
                enumerator = SubDown();
            }
        }
        /// <summary>
        /// The action does not call EndAction, so it stays running after the coroutine finishes.
        /// </summary>
        protected override void OnUpdate()
		{
			if (enumerator != null)
				if (!enumerator.MoveNext())
					enumerator = null;
		}
		/// <summary>
		/// A main player stops its motion and resets its chain, then forces a switch every frame
		/// until it is no longer main. Finally it registers itself as hidePlayer so that
		/// PlayerSwitchAction's Active side can fade it out.
		/// </summary>
		private IEnumerator MainDown()
		{
			state.Player.UIFighter.PlayWait(false);
            state.Player.Data.Chain.Reset();
            PlayerList players = BattleManager.Data.Players;
			while (state.Player.Data.Roll.IsMain())
			{
				players.ForceSwitchPlayer();
				yield return null;
			}
			PlayerSwitchAction.SetHidePlayer(state.Player);
        }
        /// <summary>
        /// A sub player only has to give up the next-player slot if it holds it; nothing waits.
        /// </summary>
        private IEnumerator SubDown()
		{
			PlayerList players = BattleManager.Data.Players;
			if (players.NextPlayer == state.Player)
				players.UpdateNextPlayer(false);

			yield break;
		}
	}
}
