/*
 * Slides the enemy along X to its step position over 0.4 seconds and shakes the battle view on
 * arrival unless a shake is already playing. The task ends only once the tween has stopped and the
 * scene is in the fight phase.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using DG.Tweening;
	using Nordatro;

	public class ActionSlideIn : EnemyActionTask
	{
		private Tween tween;

		protected override string info
		{
			get { return "SlideIn"; }
		}

		protected override void OnExecute()
		{
			// ステップイン演出開始
			const float DURATION = 0.4f;
			var stepPos = state.Enemy.Data.StepPosition;
			var trans = state.Enemy.UIAdversarial.Transform;

			tween = trans.DOLocalMoveX(stepPos.x, DURATION)
				.SetEase(Ease.OutQuad)
				.OnComplete(() =>
				{
					var shaker = BattleManager.UI.Root.Battle.Shaker;
					if (!shaker.IsPlaying)
					{
						shaker.Shake();
					}
				});
		}

		protected override void OnUpdate()
		{
			// ステップイン演出停止
			if (!tween.IsPlaying())
			{
				if (BattleManager.SceneState.IsFight)
				{
					EndAction();
				}
			}
		}
	}
}
