/*
 * Runs a chained auto attack. Each frame it first yields to wait or mez, then lets the current
 * attack motion finish, then picks the next target and plays the next chain motion, and it ends
 * once no target remains.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerAttackAction : PlayerActionTask
	{
		private bool isPlayWait;
		protected override string info
		{
			get { return "Attack"; }
		}
		protected override void OnExecute()
		{
		}
		protected override void OnUpdate()
		{
			if (state.Player.Data.Wait.IsWait)
			{
				SendEvent (PlayerSendKey.Wait);
				return;
			}
			if (state.Player.Data.Wait.IsMez)
			{
				EndAction();
				return;
			}
			if (IsPlayAttackMotion())
				return;
			
			if (state.Player.IsChainAttack())
			{
				EnemyTroop troop = BattleManager.Data.Wave.StrikeTroop;
				bool isRandom = BattleManager.Data.Basic.RandomTarget;
				Enemy target = null;
				// On the first hit of a chain with random targeting on, the target comes from
				// SelectTarget and is moved to the front with TopPriority; later hits use
				// UpdateTarget.
				if (isRandom && state.Player.Data.Chain.ChainAtk == 0)
				{
					target = troop.SelectTarget (true);
					troop.TopPriority (target);
				}
				else
				{
					target = troop.UpdateTarget(false);
				}
				if ( target != null)
				{
					PlayAttackMotion ();
					return;
				}
			}
			// With no target left, the hit-damage display fades out at once before the action
			// ends.
			BattleManager.UI.Root.HitDamage.FadeOut (0.0f);
			EndAction();
		}
		/// <summary>
		/// Increments ChainAtk before playing, so the motion started and the one IsPlayAttackMotion
		/// checks share one number: from 0 the first motion is 1, and later frames check
		/// IsPlayingAttack(1) until it ends.
		/// </summary>
		private void PlayAttackMotion()
		{
			isPlayWait = false;
			state.Player.Data.Chain.ChainAtk++;
			int chainAtk = state.Player.Data.Chain.ChainAtk;
			state.Player.UIFighter.PlayAttack(chainAtk, false);
		}
		private bool IsPlayAttackMotion()
		{
			int chainAtk = state.Player.Data.Chain.ChainAtk;
			return state.Player.UIFighter.IsPlayingAttack(chainAtk);
		}
		private void PlayWait()
		{
			if (isPlayWait)
				return;

			state.Player.UIFighter.PlayWait(false);
			isPlayWait = true;
		}
	}
}
