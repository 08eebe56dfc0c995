/*
 * Applies the main player's selected blaze skills, then takes a life point if the weapon's HP is
 * empty. Instant skills lead to an enemy force break or a player heal. Count-type skills lead to
 * mez on the last-hit enemies, or else to a plain status spawn with its visual. Enemies are found
 * by matching hit-log ids to wave enemy ids in the strike troop.
 */
using UnityEngine;
using BattleEngine.Skill;
using BattleEngine.UI;
using System.Collections.Generic;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	public class ActionSkill : BlazeActionTask
	{
		/// <summary>
		/// Set at the start of each run; the helper methods read it, so they must run after it is
		/// set.
		/// </summary>
		private Player attacker;


		protected override void OnExecute ()
		{
			attacker = BattleManager.Data.Players.MainPlayer;

			foreach (BuffSkillData skill in attacker.Data.Blaze.Skills.SelectList) {
				// Instant is checked first, so a skill that is also count type goes only to
				// InstantSkill.
				if (skill.Duration == Duration.Instant) {
					InstantSkill (skill);
				} else if (skill.IsCountType) {
					CounterSkill (skill);
				}
			}

			// DownLP runs whenever HP is empty, but the LP-minus popup is shown only when the
			// weapon is not Irreversible.
			if (attacker.Data.Weapon.Data.HpEmpty) {
				attacker.DownLP ();
				if (!attacker.Data.Weapon.Data.Irreversible) {
					attacker.UIPartner.ShowLpMinus ();
				}
			}

			EndAction ();
		}


		private void InstantSkill (BuffSkillData skill)
		{
			// Both target checks run, and their results are ignored here; a parameter that matches
			// neither helper does nothing.
			if (skill.Target == Target.Enemy) {
				EnemyBreak (skill);
			}

			if (skill.Target == Target.Player) {
				PlayerHeal (skill);
			}
		}

		private void CounterSkill (BuffSkillData skill)
		{
			bool isEffect = false;

			// Only an enemy mez counts as handled. Any other count skill, whether it targets
			// players or enemies, falls through to BasicBuffSkill.
			if (skill.Target == Target.Enemy) {
				isEffect = EnemyMez (skill);
			}

			if (!isEffect) {
				BasicBuffSkill (skill);
			}
		}


		private void BasicBuffSkill (BuffSkillData skill)
		{
			// The status is spawned without a target. The visual then goes to the attacker for
			// player skills, or to each last-hit enemy found in the troop for enemy skills.
			BattleManager.Data.BuffSkill.StatusSpawn (skill);

			if (0 < (int)skill.EffectID) {
				EffectSpawner effect = BattleManager.UI.Root.Battle.Effect;
				if (skill.Target == Target.Player) {
					effect.Spawn ((int)skill.EffectID, attacker);
				}
				if (skill.Target == Target.Enemy) {
					BattleData data = BattleManager.Data;
					EnemyTroop troop = data.Wave.StrikeTroop;
					foreach (HitLog lastHit in data.Logger.LastWave.LastHit) {
						// A hit-log entry with no matching enemy is skipped. Each entry spawns its
						// own visual, so an enemy listed twice gets two.
						Enemy enemy = troop.Enemies.Find (e => (int)e.Data.WaveEnemyId == (int)lastHit.EnemyId);
						if (enemy != null) {
							effect.Spawn ((int)skill.EffectID, enemy);
						}
					}
				}
			}
		}


		private bool EnemyBreak (BuffSkillData skill)
		{
			if (skill.Parameter == Parameter.ForceBreak) {
				// Force break applies to BlazeTargets, not to the last-hit list that mez uses.
				foreach (Enemy enemy in BattleManager.Data.Wave.StrikeTroop.BlazeTargets) {
					enemy.Data.Guard.ForceBreak ();
				}
				return true;
			}
			return false;
		}

		private bool EnemyMez (BuffSkillData skill)
		{
			// Returns true for any Mez skill, even when no last-hit enemy was found, so
			// BasicBuffSkill is skipped in that case too.
			if (skill.Parameter == Parameter.Mez) {
				BattleData data = BattleManager.Data;
				EnemyTroop troop = data.Wave.StrikeTroop;
				EffectSpawner effect = BattleManager.UI.Root.Battle.Effect;
				foreach (HitLog lastHit in data.Logger.LastWave.LastHit) {
					Enemy enemy = troop.Enemies.Find (e => (int)e.Data.WaveEnemyId == (int)lastHit.EnemyId);
					if (enemy != null) {
						data.BuffSkill.StatusSpawn (skill, enemy);
						if (0 < (int)skill.EffectID) {
							effect.Spawn ((int)skill.EffectID, enemy);
						}
					}
				}
				return true;
			}
			return false;
		}


		private bool PlayerHeal (BuffSkillData skill)
		{
			if (skill.Parameter == Parameter.Heal) {
				DamageSpawner damage = BattleManager.UI.Root.Battle.Damage;
				EffectSpawner effect = BattleManager.UI.Root.Battle.Effect;
				int effectNumber = 0;

				// Single heals only the attacker, shows the amount in a popup and picks effect 14.
				// The popup shows the value even when it is 0.
				if (skill.Range == Range.Single) {
					int healValue = PlayerHeal (attacker, skill);
					Vector3 position = attacker.UIFighter.RandomPosition;
					UnityEngine.UI.Text text = damage.GlobalSpawnHeal (position);
					text.text = healValue.ToString ();

					effectNumber = 14; // ブレイズ回復[単体]
				}

				// All のときは、回復する対象が複数です
				if (skill.Range == Range.All) {
					// Every listed player is healed, but only the attacker gets a popup and effect
					// 15. If the attacker is not in the list, effectNumber stays 0 and no effect
					// appears.
					foreach (Player player in BattleManager.Data.Players.List) {
						int healValue = PlayerHeal (player, skill);
						if (attacker == player) {
							// UI をポッピングするのはメインプレイヤーのみ
							Vector3 position = attacker.UIFighter.RandomPosition;
							UnityEngine.UI.Text text = damage.GlobalSpawnHeal (position);
							text.text = healValue.ToString ();

							effectNumber = 15; // ブレイズ回復[全体]
						}
					}
				}

				if (0 < effectNumber) {
					// プレイヤーの近くにエフェクトを出します。
					effect.Spawn (effectNumber, attacker);
				}
				return true;
			}
			return false;
		}

		// プレイヤーを回復する計算
		private int PlayerHeal (Player player, BuffSkillData skill)
		{
			int healValue = 0;
			if (skill.MathType == MathType.Addition) {
				healValue = (int)(float)skill.ParameterValue;
			}
			if (skill.MathType == MathType.Multiply) {
				int hpMax = (int)player.Data.Weapon.Data.HpMax;
				healValue = Mathf.CeilToInt (hpMax * (float)skill.ParameterValue);
			}

			if (0 < healValue) {
				player.Recovery (healValue);
			}

			return healValue;
		}

	}
}
