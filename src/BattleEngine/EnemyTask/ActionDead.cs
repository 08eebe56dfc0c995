/*
 * Runs an enemy's death sequence as a coroutine that is stepped by hand: OnExecute creates the
 * iterator and each OnUpdate advances it by one step. The sequence waits out any blaze drive and,
 * once the scene is finished, waits for the whole wave to be dead. It then shows the enemy's last
 * message and plays either a run-away move or a boss down fade. Only after that does it update the
 * header's survivor count, put the enemy to rest and restock the troop.
 */
namespace BattleEngine.EnemyTask
{
	using System.Collections;
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using DG.Tweening;

	public class ActionDead : EnemyActionTask
	{
		private IEnumerator enemyDead;

		protected override string info
		{
			get { return "Dead"; }
		}

		protected override void OnExecute()
		{
			enemyDead = EnemyDead();
		}

		protected override void OnUpdate()
		{
			if (enemyDead != null)
			{
				// MoveNext is called once per update instead of going through StartCoroutine; when
				// the iterator finishes it is dropped, so later updates do nothing.
				if (!enemyDead.MoveNext())
				{
					enemyDead = null;
				}
			}
		}

		private IEnumerator EnemyDead()
		{
			var enemy = state.Enemy;
			BattleManager.UI.Root.Battle.TargetMarker.SetVisible(true);

			while (BattleManager.SceneState.IsBlazeDrive)
			{
				yield return null;
			}

			if (BattleManager.SceneState.IsFinished)
			{
				while (!BattleManager.SceneState.IsEnemyDead)
				{
					yield return null;
				}
			}

			if (!string.IsNullOrEmpty(enemy.Data.LastMessage))
			{
				BattleManager.UI.Root.Battle.ActionName.Show(enemy.Data.LastMessage);
			}

			enemy.UIAdversarial.Bone.Resume();

			IEnumerator downAnime;
			if (enemy.Data.Runaway)
			{
				downAnime = Runaway(enemy);
			}
			else
			{
				downAnime = BossDown(enemy);
			}

			// The inner iterator is stepped one yield at a time, so the outer sequence continues
			// only after the down animation has run out.
			while (downAnime.MoveNext())
			{
				yield return null;
			}

			// The header count and the troop stock change only after the animation has finished.
			var troop = BattleManager.Data.Wave.StrikeTroop;
			BattleManager.UI.Root.Header.SetEnemyCount(troop.SurvivorCount);
			state.Enemy.Torpidity();
			troop.StockMake();
		}

		// BOSSモンスターダウン
		private IEnumerator BossDown(Enemy enemy)
		{
			const int DOWN_EFFECT_ID = 25;
			BattleManager.UI.Root.Battle.Effect.Spawn(DOWN_EFFECT_ID, enemy, true);
			bool isTween = true;

			enemy.UIAdversarial.PlayDead();
			// The fade callback clears isTween, and that ends the wait loop below.
			enemy.UIAdversarial.KillFade(() => { isTween = false; });

			// Three kill sounds start 0, 0.1 and 0.2 seconds apart, each in its own coroutine
			// outside the hand-stepped sequence.
			StartCoroutine(PlayKillSE(0f));
			StartCoroutine(PlayKillSE(0.1f));
			StartCoroutine(PlayKillSE(0.2f));

			while (isTween)
			{
				yield return null;
			}
		}

		// 雑魚の逃げ処理
		private IEnumerator Runaway(Enemy enemy)
		{
			var trans = enemy.UIAdversarial.Transform;
			var maker = BattleManager.UI.Root.Battle.EnemyMaker;
			enemy.UIAdversarial.PlayWait();

			const float TWEEN_TIME = 0.6f;
			var stepPos = state.Enemy.Data.MakePosition;
			var sequence = DOTween.Sequence();
			{
				sequence
				.Append(trans.DOLocalMoveX(stepPos.x, TWEEN_TIME).SetEase(maker.StepInCurveX))
				.Join(trans.DOLocalMoveY(150f, TWEEN_TIME).SetEase(maker.StepInCurveY))
				;
				sequence.Play();
			}

			// The wait ends as soon as IsPlaying turns false.
			while (sequence.IsPlaying())
			{
				yield return null;
			}
		}

		private IEnumerator PlayKillSE(float delay)
		{
			var time = 0f;
			// Adds up frame deltas until the delay is reached; for example, a delay of 0.1 at 60
			// fps plays the sound after about six frames.
			while (time < delay)
			{
				time += Time.deltaTime;
				yield return null;
			}
			Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.EnemyKill);
		}
	}
}
