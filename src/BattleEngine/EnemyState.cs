/*
 * Holds one enemy's battle state on the GameObject that carries its state machine: the Enemy it
 * drives, the attack in progress, and a wait counter that fills over time until the next attack
 * cycle is due. The IsBattle, IsSlideIn, IsDead and IsVictory properties compare the owner's
 * current state name with a fixed name, so each is true only while the machine is in a state with
 * exactly that name. Enemy tasks find this component on the agent, read and set its properties,
 * and raise transitions through SendEvent.
 */
namespace BattleEngine
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using DG.Tweening;
	using LegacyNodeCanvas.StateMachines;
	using FSMOwner = LegacyNodeCanvas.StateMachines.FSMOwner;

	public class EnemyState : MonoBehaviour
	{
		[SerializeField]
		private FSMOwner owner;

		/// <summary>
		/// Accumulated wait time, raised by AddWaitCounter and lowered by UseWaitCounter, and
		/// always measured against Enemy.Data.Cycle.
		/// </summary>
		private float waitCounter;

		public FSMOwner Owner
		{
			get { return owner; }
		}

		public bool IsBattle
		{
			get { return owner.currentStateName == "Battle"; }
		}

		public bool IsSlideIn
		{
			get { return owner.currentStateName == "SlideIn"; }
		}

		public bool IsDead
		{
			get { return owner.currentStateName == "Dead"; }
		}

		public bool IsVictory
		{
			get { return owner.currentStateName == "Victory"; }
		}

		#region Battle (State)
		public Enemy Enemy
		{
			get;
			set;
		}

		// 実行中の状態変化
		public EnemySyncAction SyncAction
		{
			get;
			set;
		}

		// 実行中の攻撃
		public EnemyAIAction AttackAction
		{
			get;
			set;
		}

		// 行動キュー参照番号
		public int NextActionNumber
		{
			get;
			set;
		}

		// ターゲットの選出
		public bool LookTarget
		{
			get;
			set;
		}

		// 攻撃用待機をスキップ
		public bool SkipBlink
		{
			get;
			set;
		}

		// 行動開始前のメッセージ
		public Tween BlinkTween
		{
			get;
			set;
		}

		// 攻撃実行時のアニメ設定
		public ObscuredString MotionName
		{
			get;
			set;
		}

		// 行動開始までのロジックルート
		public EnemyAICondition AttackCondition
		{
			get
			{
				if (AttackAction != null)
				{
					// Looks up the condition by the action's index into the enemy's behavior
					// conditions, so Enemy has to be set whenever AttackAction is.
					return Enemy.Data.Behavior.Conditions[AttackAction.ConditionIndex];
				}

				return null;
			}
		}
		#endregion

		#region Stock (wait)
		// 待機時間を消化し終わっているか
		public bool SufficientWaitCount
		{
			// True once the counter reaches the cycle; for example, a cycle of 3 with a counter of
			// 3.2 gives true.
			get { return (float)Enemy.Data.Cycle <= this.waitCounter; }
		}

		// 待機カウント進行率
		public float WaitCountRate
		{
			// The counter divided by the cycle, clamped to 0..1; for example, a counter of 1.5
			// with a cycle of 3 gives 0.5, and a counter of 4 gives 1.
			get { return Mathf.Clamp01(waitCounter / (float)Enemy.Data.Cycle); }
		}

		// 待機カウント
		public void AddWaitCounter(float delta)
		{
			this.waitCounter += delta;
		}

		// 待機カウント消化
		public void UseWaitCounter(float count)
		{
			this.waitCounter -= count;
		}
		#endregion

		public void SendEvent(EnemyTask.EventKey key)
		{
			this.owner.SendEvent(key.ToString());
		}

		// 攻撃などの情報を初期化する
		public void ResetWait()
		{
			// SyncAction, NextActionNumber and the wait counter are left as they are.
			AttackAction = null;
			BlinkTween = null;
			MotionName = null;
			LookTarget = false;
			SkipBlink = false;
		}

		public void Clear()
		{
			// Destroys the GameObject this component is on, not only the component.
			Destroy(gameObject);
		}
	}
}
