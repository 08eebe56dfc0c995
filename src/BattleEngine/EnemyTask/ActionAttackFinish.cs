/*
 * Applies the results of a finished enemy attack. In order, it runs the attack's buff skill, runs
 * the attack's own skill effect, counts the use and stores the chained next action. It then
 * settles the sync action, resets the wait and returns the enemy to its wait motion. The
 * syncAction flag is shared between OnExecute and SaveSyncAction, so that a heal registers at most
 * one new sync action per run.
 */
using UnityEngine;
using BattleEngine.Skill;
using CodeStage.AntiCheat.ObscuredTypes;
using LegacyNodeCanvas;
using BattleEngine.EnemyAI;

namespace BattleEngine.EnemyTask
{
	public class ActionAttackFinish : EnemyActionTask
	{
		/// <summary>
		/// True when this attack came from a sync action, or when a heal in this run has already
		/// registered one.
		/// </summary>
		private bool syncAction;


		override protected string info {
			get {
				return "AttackFinish";
			}
		}


		protected override void OnExecute ()
		{
			// Captured before state.SyncAction is cleared below, so SaveSyncAction can still see
			// that the attack began from a sync action.
			syncAction = state.SyncAction != null;
			BuffEffect ();
			SkillEffect ();

			// 結果処理
			++state.AttackCondition.UseCount;
			// ActionAttackSelect follows this number only when it is greater than zero.
			state.NextActionNumber = (int)state.AttackAction.NextNumber;

			// Marks the sync action this attack came from as performed and drops it from the
			// state.
			if (state.SyncAction != null) {
				state.SyncAction.Performed = true;
				state.SyncAction = null;
			}

			state.ResetWait ();

			state.Enemy.UIAdversarial.PlayWait ();

			EndAction (true);
		}


		private void BuffEffect ()
		{
			// A negative number means the attack has no buff; zero or more indexes
			// BattleManager.Data.BuffSkill.
			int buffNumber = (int)state.AttackAction.BuffNumber;
			if (0 <= buffNumber) {
				BuffSkillData skill = BattleManager.Data.BuffSkill [buffNumber];

				// The two checks are independent, so a skill that is both count type and instant
				// type runs both branches.
				if (skill.IsCountType) {
					CounterSkill (skill);
				}

				if (skill.IsInstantType) {
					InstantSkill (skill);
				}
			}
		}

		private void CounterSkill (BuffSkillData skill)
		{
			// Only player-targeted count skills are applied. Range All gives the status to every
			// player, and Range Single gives it only to the enemy's last target, skipped when that
			// is null.
			if (skill.Target == Target.Player) {
				// 効果範囲によってプレイヤー全体に付与する
				if (skill.Range == Range.All) {
					BattleManager.Data.BuffSkill.StatusSpawn (skill);
				}
				// 効果範囲によって最後に攻撃したプレイヤーに付与する
				if (skill.Range == Range.Single) {
					Player player = state.Enemy.LastTargetPlayer;
					if (player != null) {
						BattleManager.Data.BuffSkill.StatusSpawn (skill, player);
					}
				}

				// The visual goes to the main player whatever the range, even when the status went
				// to the last target.
				if (0 < (int)skill.EffectID) {
					Player add = BattleManager.Data.Players.MainPlayer;
					var effect = BattleManager.UI.Root.Battle.Effect;
					effect.Spawn ((int)skill.EffectID, add);
				}
			}
		}

		private void InstantSkill (BuffSkillData skill)
		{
			// Stun on players is the only instant skill handled; any other instant skill does
			// nothing here.
			if (skill.Target == Target.Player && skill.Parameter == Parameter.Stun) {
				PlayerStun (skill);
			}
		}

		private void PlayerStun (BuffSkillData skill)
		{
			// Addition passes the value truncated to int (2.7 becomes 2), while Multiply passes
			// the raw float to the other Stun overload.
			System.Action<Player> effect = (player) => {
				if (skill.MathType == MathType.Addition) {
					player.Data.Wait.Stun (player, (int)(float)skill.ParameterValue);
				}
				if (skill.MathType == MathType.Multiply) {
					player.Data.Wait.Stun (player, (float)skill.ParameterValue);
				}
			};

			// Unlike CounterSkill, Range Single here stuns the main player, not the enemy's last
			// target.
			if (skill.Range == Range.All) {
				foreach (Player player in BattleManager.Data.Players.List) {
					effect.Invoke (player);
				}
			}
			if (skill.Range == Range.Single) {
				Player player = BattleManager.Data.Players.MainPlayer;
				if (player != null) {
					effect.Invoke (player);
				}
			}
		}


		private void SkillEffect ()
		{
			SkillType type = state.AttackAction.Skill.Type;
			// Every skill type except NoWait spends the enemy's Cycle from the wait counter.
			if (type != SkillType.NoWait) {
				state.UseWaitCounter ((float)state.Enemy.Data.Cycle);
			}

			// BreakRecovery resets the break timer only while the guard is broken, while
			// GuardRecovery resets it unconditionally.
			if (type == SkillType.BreakRecovery) {
				if (state.Enemy.Data.Guard.IsBreak) {
					state.Enemy.Data.Guard.ResetBreakTimer ();
				}
			
			} else if (type == SkillType.GuardRecovery) {
				state.Enemy.Data.Guard.ResetBreakTimer ();
			
			} else if (type == SkillType.HealAddition) {
				int heal = (int)(float)state.AttackAction.Skill.Value;
				state.Enemy.Data.HealHp (heal);
				SaveSyncAction ();
			
			} else if (type == SkillType.HealMultiply) {
				float value = (float)state.AttackAction.Skill.Value;
				int hpMax = (int)state.Enemy.Data.HpMax;
				// The heal is floor(HpMax × value). For example, HpMax 1000 with value 0.1234
				// gives 123.
				int heal = Mathf.FloorToInt (hpMax * value);
				state.Enemy.Data.HealHp (heal);
				SaveSyncAction ();

			} else if (type == SkillType.BlazeAbsorb) {
				// The value is truncated to int before it is taken from the blaze points.
				int value = (int)(float)state.AttackAction.Skill.Value;
				BattleManager.Data.Blaze.UsePoint (value);
				BattleManager.UI.Root.Control.Party.BlazeSoul.Atomization (true);
			}
		}


		/// <summary>
		/// Only in multiplayer, and only when no sync action was captured or registered in this
		/// run, this heal is registered by wave enemy id and action number.
		/// </summary>
		private void SaveSyncAction ()
		{
			if (BattleManager.Data.Basic.IsMulti) {
				if (!syncAction) {
					// 回復行動だけ特例的に始まりと終わりの行動どうしを同期します。
					state.Enemy.Data.Behavior.AddSyncAction ((int)state.Enemy.Data.WaveEnemyId, (int)state.AttackAction.Number);
					syncAction = true;
				}
			}
		}

	}
}
