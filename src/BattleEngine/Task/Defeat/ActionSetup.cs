/*
 * Prepares the defeat screen. It stops the BGM, hides the cut-scene curtain, and swaps the result
 * prefab for the defeat prefab. It then loads each result player's weapon assets in turn, fills
 * the weapon list rows and sets the main player's portrait. The work is stepped from OnUpdate, and
 * OnStop sets the frame rate through Setting.SetFPS(-1) when the task stops.
 */
using UnityEngine;
using Nordatro;
using LegacyNodeCanvas;
using CodeStage.AntiCheat.ObscuredTypes;
using BattleEngine.UI;
using System.Collections;

namespace BattleEngine.Task.Defeat
{
	public class ActionSetup : DefeatActionTask
	{
		private IEnumerator enumerator;

		protected override void OnExecute ()
		{
		    enumerator = SetupAction();
		}


		protected override void OnUpdate ()
		{
			if (enumerator != null) {
				if (!enumerator.MoveNext ()) {
					enumerator = null;
				}
			}

			if (enumerator == null) {
				EndAction ();
			}
		}


		protected override void OnStop ()
		{
			Setting.SetFPS (-1);
		}


		IEnumerator SetupAction ()
		{
			SoundController.StopBGM ();

			BattleManager.UI.Root.CutScene.Curtain.SetActive (false);

			// Result プレハブを非表示にする
			BattleManager.Instance.SetResultInActive ();
			// Defeat プレハブを表示する
			BattleManager.Instance.SetDefeatActive ();

			// リザルト画面の用意...
			ResultBattle result = BattleManager.Data.Result;
			foreach (ResultPlayer player in result.Players) {

				int weaponId = (int)player.Battle.Data.Weapon.Data.WeaponId;
				bool isBreak = player.Battle.Data.Weapon.Data.IsBreak;

				// Each player's load runs to its end before the next one starts. Its yields are
				// dropped, so every step costs one update.
				IEnumerator load = BattleManager.Asset.LoadWeaponListAsset (weaponId, isBreak);
				while (load.MoveNext ()) {
					yield return null;
				}
			}

			WeaponList list = BattleManager.UI.Root.Control.Result.Weapons;
			// Rows are reset first and then filled by index, so the list needs at least as many
			// rows as result.Players has.
			list.ResetActive ();

			// プレイヤー数分、戦士リストをセットアップする
			for (int i = 0; i < result.Players.Count; i++) {
				ResultPlayer player = result.Players [i];
				list [i].Setup (player);

				// メインプレイヤーの立ち絵をセットする
				if (i == 0) {
					Texture2D tex = null;
					int weaponId = (int)player.Battle.Data.Weapon.Data.WeaponId;
					if (player.Battle.Data.Weapon.Data.IsBreak) {
						tex = BattleManager.Asset.WeaponDamageLL (weaponId);
					} else {
						tex = BattleManager.Asset.WeaponStandLL (weaponId);
					}

					BattleManager.UI.Root.Battle.Result.Defeat.SetGirlTexture (tex);
				}
			}
		}

	}
}
