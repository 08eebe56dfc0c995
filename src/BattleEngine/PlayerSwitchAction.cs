/*
 * Swaps the on-screen player in two halves that meet through static fields. The InActive side, or
 * PlayerIrreversibleAction, sets hidePlayer. The Active side sets showPlayer, waits for
 * hidePlayer, plays the entry effect and cross-fades the two fighters. Each side's coroutine waits
 * until both fields are cleared by the fade callbacks, so both actions end together.
 */
using System.Collections;
using UnityEngine;
using UnityTimer = UnityEngine.Timer;
using DG.Tweening;

namespace BattleEngine
{
	public class PlayerSwitchAction : PlayerActionTask
	{
		public enum Type
		{
			Active,		// 出てくる
			InActive	// 消える
		}
		public Type type;
		private IEnumerator playerSwitch;
		/// <summary>
		/// Static so that the showing and hiding actions, which run on different player agents,
		/// share them; each is cleared by its fade's completion callback.
		/// </summary>
		private static Player showPlayer;
		private static Player hidePlayer;
		protected override string info
		{
			get { return "Switch [" + type.ToString () + "]"; }
		}
		protected override void OnExecute()
		{
			switch (type)
			{
				case Type.Active:
					playerSwitch = ActiveExecute();
					break;
				case Type.InActive:
					playerSwitch = InActiveExecute();
					break;
			}
		}
		protected override void OnUpdate()
		{
			if (playerSwitch != null)
			{
				if (!playerSwitch.MoveNext())
					playerSwitch = null;
			}
			if (playerSwitch == null)
			{
				EndAction();
			}
		}
		public static void SetHidePlayer(Player player)
		{
			hidePlayer = player;
		}
		private IEnumerator ActiveExecute()
		{
			showPlayer = state.Player;
			while (hidePlayer == null)
				yield return null;

			// エフェクト再生
			int effect = 20; // 武器登場
			BattleManager.UI.Root.Battle.Effect.Spawn (effect, showPlayer, true);
			float time = 0.0f;
            // Waits a little over 0.4 s of frame time; at a steady 60 fps that is about 25 frames.
            while (time <= 0.4f)
            {
                yield return null;
                time += Time.deltaTime;
            }

			// キャラ移動
			Color clearColor = Color.white;
			clearColor.a = 0.0f;
			var hideTween = DG.Tweening.DOTween.To(()=> Color.white, hidePlayer.UIFighter.SetColor, clearColor, 0.1f)
				.OnComplete(()=> {
					hidePlayer.UIFighter.SetColor(Color.white);
					hidePlayer.UIFighter.SetActive(false);
					hidePlayer = null;
				});

            int weaponId = (int)showPlayer.Data.Weapon.Data.WeaponId;
			int voiceId = 15;
            Nordatro.WeaponVoice.PlayOverlap(weaponId, voiceId, false);

			// メインボタン移動
			showPlayer.UIPartner.MoveMain(true);
			// The fade-out callback clears hidePlayer only after its 0.1 s tween, so hidePlayer is
			// still set here.
			hidePlayer.UIPartner.MoveMain(false);

			// ゲームカンバスに反映
            Player player = showPlayer;
            BattleEngine.UI.CanvasRoot canvas = BattleManager.UI.Root;
            canvas.SetActivePlayer(player);

			showPlayer.UIFighter.SetColor(clearColor);
            showPlayer.UIFighter.SetActive(true);

			var showTween = DG.Tweening.DOTween.To(()=> clearColor, showPlayer.UIFighter.SetColor, Color.white, 0.1f)
				.OnComplete(()=> {
					showPlayer = null;
				});
			
			KeepData.Save ();

			// Finishes once both fades have completed and cleared their fields.
			while (hidePlayer != null || showPlayer != null)
				yield return null;
		}
		private IEnumerator InActiveExecute()
		{
			hidePlayer = state.Player;
			hidePlayer.Data.Chain.Reset();
			
			while (hidePlayer != null || showPlayer != null)
				yield return null;
		}
	}
}
