/*
 * Warns of an attack by flashing the enemy. Its material colour is tweened from 1.0 down to 0.5
 * grey over 0.4 with InBounce easing. SkipBlink is set afterwards, so later runs fail instead of
 * starting another flash.
 */
using UnityEngine;
using DG.Tweening;
using BattleEngine.UI;
using LegacyNodeCanvas;
using System.Collections;

namespace BattleEngine.EnemyTask
{
	public class ActionAttackNotice : EnemyActionTask
	{
		private IEnumerator showNotice;


		override protected string info {
			get {
				return "AttackNotice";
			}
		}


		protected override void OnExecute ()
		{
			// 次の ON 時には一時停止処理が入っている
			if (state.SkipBlink) {
				EndAction (false);
				return;
			}

			if (state.BlinkTween != null) {
				// Kill(true) completes the running blink first, so its OnComplete clears
				// BlinkTween and sets 0.5 before the new tween starts.
				state.BlinkTween.Kill (true);
			}
			// The getter returns a constant 1.0, so each tween starts from full white.
			state.BlinkTween = DOTween.To (() => 1.0f, SetColor, 0.5f, 0.4f)
				.SetEase (Ease.InBounce)
				.OnComplete (() => {
					state.BlinkTween = null;
					SetColor (0.5f);
				});

			state.SkipBlink = true;
			EndAction (true);
		}

		private void SetColor (float value)
		{
			state.Enemy.UIAdversarial.Bone.SetMaterialColor (new Color (value, value, value, 1.0f));
		}

	}
}
