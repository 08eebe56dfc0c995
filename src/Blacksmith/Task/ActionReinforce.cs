/*
 * Reinforce counterpart of the remodel action, with the same four modes, the same per-frame
 * coroutine stepping and the same Receiver handling. Setup loads the weapon image and two effects,
 * then swaps the weapon panel for the reinforce panel. Switch hides the remodel panel and shows
 * the reinforce panel. Submit sends the level-up request, plays the mascot animation with an
 * option to skip it, and refreshes the panel. Show only resets the chosen level count.
 */
using System;
using System.Collections;
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;
using Model;
using Blacksmith.UI;
using WeaponStatus;

namespace Blacksmith.Task
{
	public class ActionReinforce : BlacksmithActionTask
	{
		public enum Type { Setup, Show, Switch, Submit }

		public	  Type	    type;
		private IEnumerator	enumerator;

		protected override string info { get { return "Reinforce" + type; } }

		protected override void OnExecute()
		{
			base.OnExecute ();

			if (type == Type.Setup) {
				BlacksmithManager.Front.Receiver.SetActive (true);
				enumerator = SetupReinforce ();
			}

			if (type == Type.Show) {
				// UpLevel starts at zero each time the panel is shown, so an earlier choice is not
				// reused.
				BlacksmithManager.State.UpLevel = 0;
			}

			if (type == Type.Switch) {
				BlacksmithManager.Front.Receiver.SetActive (true);
				enumerator = SwitchReinforce ();
			}

			if (type == Type.Submit) {
				BlacksmithManager.Front.Receiver.SetActive (true);
				enumerator = SubmitReinforce ();
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null && !enumerator.MoveNext ()) {
				enumerator = null;
			}

			if (enumerator == null) {
				EndAction ();
			}
		}

		protected override void OnBack()
		{
			if (type == Type.Show) {
				BlacksmithManager.State.WeaponId = 0;
			}
		}

		protected override void OnStop()
		{
			if (type == Type.Setup || type == Type.Switch || type == Type.Submit) {
				BlacksmithManager.Front.Receiver.SetActive (false);
			}
		}

		private IEnumerator SetupReinforce()
		{
			int weaponId = BlacksmithManager.State.WeaponId;

			var load = BlacksmithManager.Asset.LoadWeaponImage (weaponId);
			while(load.MoveNext()) {
				yield return null;
			}

			load = BlacksmithManager.Asset.LoadBuffEffect ();
			while(load.MoveNext()) {
				yield return null;
			}

			load = BlacksmithManager.Asset.LoadHeartEffect ();
			while(load.MoveNext()) {
				yield return null;
			}

			// 武器情報を隠す
			BlacksmithManager.UI.Weapon.SetActive (false);

			// 強化処理シーケンス
			var reinforce = BlacksmithManager.UI.Reinforce;
			reinforce.SetActive (true);
			reinforce.Setup ();
			reinforce.PlayStandby ();

			// 武器娘の反応
			var mascot = BlacksmithManager.Front.Mascot;
			mascot.SetActive (true);
			mascot.Setup ();
			mascot.PlayEat ();
			do { yield return null;
			} while(!mascot.IsStateWait);
			// Reinforce uses only the first ruby flag; Switch also turns the second one off
			// because the remodel panel may have set it.
			mascot.EnableRuby1 (true);

			// 強化処理シーケンス
			reinforce.PlaySetup ();
			do { yield return null;
			} while(!reinforce.IsCompleteSetup);
		}

		private IEnumerator SwitchReinforce()
		{
			var remodel = BlacksmithManager.UI.Remodel;
			remodel.PlayHide ();

			var load = BlacksmithManager.Asset.LoadBuffEffect ();
			while(load.MoveNext()) {
				yield return null;
			}

			load = BlacksmithManager.Asset.LoadHeartEffect ();
			while(load.MoveNext()) {
				yield return null;
			}

			do { yield return null;
			} while (!remodel.IsCompleteHide);
			remodel.SetActive (false);

			// 強化処理シーケンス
			var reinforce = BlacksmithManager.UI.Reinforce;
			reinforce.SetActive (true);
			reinforce.Setup ();
			reinforce.PlayShow ();

			// 武器娘の反応
			var mascot = BlacksmithManager.Front.Mascot;
			mascot.EnableRuby2 (false);
			mascot.EnableRuby1 (true);
			TutorialReinforce ();

			// メニューパスを進める
			BlacksmithManager.UI.Menu.SetPath ("強化");
			do { yield return null;
			} while(!reinforce.IsCompleteShow);
		} 

		private IEnumerator SubmitReinforce()
		{
			int delta    = BlacksmithManager.State.UpLevel;
			int weaponId = BlacksmithManager.State.WeaponId;
			var uWeapon  = BlacksmithManager.Data.GetUserWeapon (weaponId);

			// リクエスト
			ReinforceResult result = null;
			// Sent with the UpLevel delta before the loads so that the request and the asset
			// loading overlap.
			ApiCall.ReinforceUserWeapon (uWeapon.id, delta, (res) => result = res);

			// 必要なものを読み込み
			var loadGirl = BlacksmithManager.Asset.LoadWeaponGirl (weaponId);
			while (loadGirl.MoveNext()) {
				yield return null;
			}

			var loadEffect = BlacksmithManager.Asset.LoadBrightEffect ();
			while (loadEffect.MoveNext()) {
				yield return null;
			}

			// 待つ
			while (result == null) {
				yield return null;
			}

			// データを更新
			BlacksmithManager.Data.SetReinforceResult (result);

			// 強化
			var mascot = BlacksmithManager.Front.Mascot;
			mascot.Reinforce.Setup (weaponId);
			mascot.PlayReinforce ();

			var receiver = BlacksmithManager.Front.Receiver;
			// The skip flag is cleared first so that an earlier tap cannot skip. A tap during the
			// animation calls SkipReinforce and leaves the loop without waiting for
			// IsCompleteReinforce.
			receiver.skip = false;
			do { 
				if (receiver.skip) {
					mascot.SkipReinforce ();
					break;
				}
				yield return null;
			} while(!mascot.IsCompleteReinforce);

			// セットアップ
			BlacksmithManager.UI.Reinforce.Setup ();
			// Only the assets loaded for this submit are released below; the buff and heart
			// effects stay loaded for further reinforces until Asset.Clear runs.
			mascot.PlayWait ();

			mascot.Reinforce.Clear ();
			BlacksmithManager.Asset.UnloadBrightEffect ();
			BlacksmithManager.Asset.UnloadWeaponGirl (weaponId);
		}
	}
}
