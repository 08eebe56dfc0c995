/*
 * Starts the presentation of the selected attack. It shows the action name logo and an optional
 * background clip, plays the attack motion and, for special attacks, starts an element-based
 * effect. state.MotionName is the guard: while it is set, the task fails instead of starting
 * another motion.
 */
using UnityEngine;
using BattleEngine.UI;
using Nordatro;
using CodeStage.AntiCheat.ObscuredTypes;
using SmoothMoves;
using LegacyNodeCanvas;

namespace BattleEngine.EnemyTask
{
	public class ActionAttackMotion : EnemyActionTask
	{
		override protected string info {
			get {
				return "AttackMotion";
			}
		}


		protected override void OnExecute ()
		{
			// 一時停止判定
			if (state.MotionName != null) {
				// A recorded motion name means an attack motion is already set, so nothing is
				// played and the task fails.
				EndAction (false);
				return;
			}

			BattleField battle = BattleManager.UI.Root.Battle;

			// ロゴ
			if (!string.IsNullOrEmpty (state.AttackAction.Name)) {
				battle.ActionName.Show (state.AttackAction.Name);
			}

			// Background
			if (!string.IsNullOrEmpty (state.AttackAction.BGClipName)) {
				battle.CanvasBG.SetOverrideClip (state.AttackAction.BGClipName);
			}

			// モーション再生
			string motionName = state.AttackAction.MotionName;
			state.MotionName = motionName;
			state.Enemy.UIAdversarial.Bone.Play (motionName);

			// エフェクト再生
			if (state.AttackAction.SpecialEffect) {
				int elementId = (int)state.Enemy.Data.ElementId;
				ElementType elementType = Element.GetType (elementId);
				// The predicate captures motionName, and it turns false once the battle ends or
				// the bone stops playing that motion.
				battle.EnemySpecial.Play (elementType, () => {
					EnemyBone bone = state.Enemy.UIAdversarial.Bone;
					// 例外保護 = モーション再生中かつ戦闘中
					return state.IsBattle && bone.IsPlaying (motionName);
				});
			}

			EndAction ();
		}

	}
}
