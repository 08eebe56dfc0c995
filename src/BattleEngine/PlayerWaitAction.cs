/*
 * Decides the player's next move each frame while idle. The next wave sends Move; otherwise it
 * tries an auto attack, holds for a skill button press, tries an automatic switch, and falls back
 * to the wait motion, stopping at the first that acts.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerWaitAction : PlayerActionTask
	{
		public bool isPlayWait;
		/// <summary>
		/// Troop counts cached at the start of each OnUpdate for the helpers below.
		/// </summary>
		int survivorCount,targetCount;
		protected override string info
		{
			get { return "Wait"; }
		}
		protected override void OnExecute()
		{
			isPlayWait = state.Player.UIFighter.IsPlayingWait();
		}
		protected override void OnUpdate()
		{
			EnemyTroop troop = BattleManager.Data.Wave.StrikeTroop;
			survivorCount = troop.SurvivorCount;
			targetCount = troop.SearchTargetCount;
					
			if (BattleManager.SceneState.IsNextWave)
			{
				SendEvent (PlayerSendKey.Move);
				return;
			}
			if (AutoAttackAction())
				return;
			if (SkillWait())
				return;
			if (SwitchPlayer())
				return;
			PlayWait();
		}
		/// <summary>
		/// Attacks only when a target exists and the player is not in a wait. Resetting the chain
		/// and the hit display first gives PlayerAttackAction a chain count starting from zero.
		/// </summary>
		bool AutoAttackAction()
		{
			if (targetCount == 0)
				return false;
			if (state.Player.Data.Wait.IsWait)
				return false;
            
            state.Player.Data.Chain.Reset();
            BattleManager.UI.Root.HitDamage.Reset();
			SendEvent(PlayerSendKey.Attack);
            return true;
		}
		bool SkillWait()
		{
			BattleEngine.UI.CanvasRoot canvasRoot = BattleManager.UI.Root;
			if (canvasRoot.BlazeDrive.IsButtonTouch)
			{
				PlayWait();
				return true;
			}
			return false;
		}
		bool SwitchPlayer()
		{
			if (!state.Player.Data.Wait.IsWait)
				return false;
			// Enemies that are alive but not targetable keep the player in place; for example, 3
			// survivors and 0 targets means no switch.
			if (0 < survivorCount && targetCount == 0)
				return false;
			if (BattleManager.Data.Wave.StrikeTroop.IsAllDead)
				return false;

			PlayerList players = BattleManager.Data.Players;
			return players.AutoSwitchPlayer();
		}
		/// <summary>
		/// isPlayWait starts from whether the wait motion was already playing, so the motion is
		/// requested at most once per run.
		/// </summary>
		private void PlayWait()
		{
			if (isPlayWait)
				return;

			state.Player.UIFighter.PlayWait(false);
			isPlayWait = true;
		}
	}
}
