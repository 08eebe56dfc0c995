/*
 * Checks one part of the enemy's attack state, chosen by the type field: a target has been picked,
 * a blink tween is set, an attack action is set, or the attack motion is playing.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ConditionAttack : EnemyConditionTask
	{
		public Type type;

		protected override string info
		{
			get { return "Attack " + type.ToString() + "?"; }
		}

		protected override bool OnCheck()
		{
			switch (type)
			{
				case Type.Target: return IsTarget();
				case Type.Blink: return IsBlink();
				case Type.Action: return IsAction();
				case Type.Motion: return IsMotion();
				// Any value outside the enum gives false.
				default: return false;
			}
		}

		private bool IsTarget()
		{
			return state.LookTarget;
		}

		private bool IsBlink()
		{
			return state.BlinkTween != null;
		}

		private bool IsAction()
		{
			return state.AttackAction != null;
		}

		private bool IsMotion()
		{
			// Uses the MotionName stored on the state; ResetWait sets that name to null.
			return state.Enemy.UIAdversarial.Bone.IsPlaying(state.MotionName);
		}

		public enum Type
		{
			Target,
			Blink,
			Action,
			Motion,
		}
	}
}
