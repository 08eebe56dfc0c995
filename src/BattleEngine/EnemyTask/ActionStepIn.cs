/*
 * Moves the enemy to its step position with a 0.6-second sequence that runs X and Y together on
 * curves taken from the enemy maker, and ends once the sequence stops playing.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using DG.Tweening;
	using Nordatro;

	// 雑魚の移動
	public class ActionStepIn : EnemyActionTask
	{
		private Sequence tween;

		protected override string info
		{
			get { return "StepIn"; }
		}

		protected override void OnExecute()
		{
			// 移動演出開始
			const float DURATION = 0.6f;
			var stepPos = state.Enemy.Data.StepPosition;
			var trans = state.Enemy.UIAdversarial.Transform;
			var maker = BattleManager.UI.Root.Battle.EnemyMaker;

			// X goes to the step position while Y goes to a fixed 150; Join makes both tweens
			// start together.
			tween = DOTween.Sequence();
			tween.Append(trans.DOLocalMoveX(stepPos.x, DURATION).SetEase(maker.StepInCurveX))
				 .Join(trans.DOLocalMoveY(150f, DURATION).SetEase(maker.StepInCurveY))
				 ;
			tween.Play();
		}

		protected override void OnUpdate()
		{
			// 移動演出停止
			if (!tween.IsPlaying())
			{
				// The reference is cleared before ending; OnStop does nothing, so a sequence still
				// running when the task is stopped keeps playing.
				tween = null;
				EndAction();
			}
		}

		protected override void OnStop()
		{
		}
	}
}
