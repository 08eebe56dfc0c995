/*
 * Spawns the blaze charge-ready effect on the main player and waits 1.5 seconds of frame time,
 * which is the effect's play length, before ending.
 */
using UnityEngine;
using System.Collections;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	public class ActionCharge : BlazeActionTask
	{
		protected override void OnExecute ()
		{
			StartCoroutine (BlazeCharge ());
		}


		IEnumerator BlazeCharge ()
		{
			// チャージ準備開始
			Player player = BattleManager.Data.Players.MainPlayer;

			int effect = 13; // ブレイズチャージ準備
			BattleManager.UI.Root.Battle.Effect.Spawn (effect, player);

			float wait = 1.5f; // エフェクト再生時間分
			float delta = 0.0f;
			// Time.deltaTime follows the time scale, so this wait stretches when the time scale is
			// lowered and never finishes while it is 0.
			while (delta < wait) {
				delta += Time.deltaTime;
				yield return null;
			}

			EndAction ();
		}

	}
}
