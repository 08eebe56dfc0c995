/*
 * NodeCanvas action that drives the remodel panel in one of four modes picked by type. Setup,
 * Switch and Submit each start a coroutine that OnUpdate steps once per frame until it ends; the
 * front Receiver is active while they run and is switched off in OnStop. Show only resets the
 * recipe id and ends on its first update. Setup replaces the weapon panel with the remodel panel,
 * and Switch replaces the reinforce panel with it. Submit sends the evolve request, plays the
 * mascot sequence, shows the new weapon's status and rebuilds the panel for it.
 */
using System;
using System.Collections;
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;
using Blacksmith.UI;
using Model;
using WeaponStatus;

namespace Blacksmith.Task
{
	public class ActinoRemodel : BlacksmithActionTask
	{
		public enum Type { Setup, Show, Switch, Submit }

		public	  Type	    type;
		private IEnumerator	enumerator;

		protected override string info { get { return "Remodel" + type; } }

		protected override void OnExecute()
		{
			base.OnExecute ();

			if (type == Type.Setup) {
				BlacksmithManager.Front.Receiver.SetActive (true);
				enumerator = SetupRemodel ();
			}

			if (type == Type.Show) {
				BlacksmithManager.State.RecipeId = 0;
			}

			if (type == Type.Switch) {
				BlacksmithManager.Front.Receiver.SetActive (true);
				enumerator = SwitchRemodel ();
			}

			if (type == Type.Submit) {
				BlacksmithManager.Front.Receiver.SetActive (true);
				enumerator = SubmitRemodel ();
			}
		}

		protected override void OnUpdate()
		{
			// Advances the coroutine one step per frame, and the action ends once no coroutine is
			// pending.
			if (enumerator != null && !enumerator.MoveNext ()) {
				enumerator = null;
			}

			if (enumerator == null) {
				EndAction ();
			}
		}

		protected override void OnBack()
		{
			// Backing out of Show drops the selected weapon.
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

		private IEnumerator SetupRemodel()
		{
			int weaponId = BlacksmithManager.State.WeaponId;

			// Items are fetched only when none are loaded, and the loop polls each frame until the
			// callback has stored a list.
			if (!BlacksmithManager.Data.UserItemLoaded) {
				UserItemList itemList = null;
				ApiCall.GetUserItems ((res) => itemList = res);
				while(itemList == null) {
					yield return null;
				}
				BlacksmithManager.Data.SetUserItem (itemList);
			}

			var loadImage = BlacksmithManager.Asset.LoadWeaponImage (weaponId);
			while(loadImage.MoveNext()) {
				yield return null;
			}

			// 武器情報を隠す
			BlacksmithManager.UI.Weapon.SetActive (false);

			// 改造処理シーケンス
			var remodel = BlacksmithManager.UI.Remodel;
			remodel.SetActive (true);
			var design = remodel.Setup ();
			remodel.PlayStandby ();

			// 武器娘の反応
			var mascot = BlacksmithManager.Front.Mascot;
			mascot.SetActive (true);
			mascot.Setup ();
			mascot.PlayEat ();
			do { yield return null;
			} while(!mascot.IsStateWait);
			// The ruby flags follow the design that Setup returned: Type1 enables the first, Type2
			// the second, and any other design enables neither.
			mascot.EnableRuby1 (UIRemodel.Design.Type1 == design);
			mascot.EnableRuby2 (UIRemodel.Design.Type2 == design);

			// 改造処理シーケンス
			remodel.PlaySetup ();
			do { yield return null; 
			} while(!remodel.IsCompleteSetup);
		}

		private IEnumerator SwitchRemodel()
		{
			var reinforce = BlacksmithManager.UI.Reinforce;
			reinforce.PlayHide ();

			if (!BlacksmithManager.Data.UserItemLoaded) {
				UserItemList itemList = null;
				ApiCall.GetUserItems ((res) => itemList = res);
				while(itemList == null) {
					yield return null;
				}
				BlacksmithManager.Data.SetUserItem (itemList);
			}

			do { yield return null;
			} while (!reinforce.IsCompleteHide);
			reinforce.SetActive (false);

			// 改造処理シーケンス
			var remodel = BlacksmithManager.UI.Remodel;
			remodel.SetActive (true);
			var design = remodel.Setup ();
			remodel.PlayShow ();

			// 武器娘の反応
			var mascot = BlacksmithManager.Front.Mascot;
			mascot.EnableRuby1 (UIRemodel.Design.Type1 == design);
			mascot.EnableRuby2 (UIRemodel.Design.Type2 == design);

			// メニューパスを進める
			BlacksmithManager.UI.Menu.SetPath ("改造");
			do { yield return null;
			} while(!remodel.IsCompleteShow);
		}

		private IEnumerator SubmitRemodel()
		{
			// 素材として使われる武器
			int weaponId = BlacksmithManager.State.WeaponId;
			var uWeapon  = BlacksmithManager.Data.GetUserWeapon (weaponId);
			var before	 = uWeapon.TryGetWeapon ();
			var recipe   = before.EvolutionRecipe ();
			var after    = recipe.AfterWeapon ();

			// リクエスト
			EvolutionResult result = null;
			// The request is sent before the asset loads so that the server call and the loads
			// overlap; the result is awaited only after all four loads finish.
			ApiCall.EvolveUserWeapon (uWeapon.id, (res) => result = res);

			var beforeGirl = BlacksmithManager.Asset.LoadWeaponGirl (before.id);
			while(beforeGirl.MoveNext()) {
				yield return null;
			}

			var afterGirl = BlacksmithManager.Asset.LoadWeaponGirl (after.id);
			while(afterGirl.MoveNext()) {
				yield return null;
			}

			var effect = BlacksmithManager.Asset.LoadBrightEffect ();
			while(effect.MoveNext()) {
				yield return null;
			}

			effect = BlacksmithManager.Asset.LoadBuffEffect ();
			while(effect.MoveNext()) {
				yield return null;
			}

			// 待つ
			while(result == null) {
				yield return null;
			}

			// データを更新
			BlacksmithManager.Data.SetRemodelResult (recipe, result);
			// The FSM takes the evolved weapon's id so that later steps and the next Submit act on
			// the new weapon.
			BlacksmithManager.State.WeaponId = result.user_weapon.weapon_id;

			// 改造
			var mascot = BlacksmithManager.Front.Mascot;
			mascot.Remodel.Setup (recipe);
			mascot.PlayRemodel ();
			do { yield return null;
			} while(!mascot.IsCompleteRemodel);

			// UIを隠す
			var remodel = BlacksmithManager.UI.Remodel;
			remodel.PlayHide ();

			// 改造完了後終了まで
			mascot.PlayWait ();
			mascot.EnableRuby1 (false);
			mascot.EnableRuby2 (false);

			// 武器詳細
			bool closed = false;
			// The status view opens while the panel hides; its callback sets closed, which is
			// waited on only after the assets have been released.
			WeaponStatus.StatusManager.Show (result.user_weapon, () => closed = true);

			do { yield return null;
			} while (!remodel.IsCompleteHide);

			mascot.Remodel.Clear ();
			BlacksmithManager.Asset.UnloadBrightEffect ();
			BlacksmithManager.Asset.UnloadWeaponGirl (before.id);
			BlacksmithManager.Asset.UnloadWeaponGirl (after.id);
			while(!closed) {
				yield return null;
			}

			// セットアップ
			var loadImage = BlacksmithManager.Asset.LoadWeaponImage (result.user_weapon.weapon_id);
			while(loadImage.MoveNext()) {
				yield return null;
			}

			var design = remodel.Setup ();
			remodel.PlayShow ();
			mascot.EnableRuby1 (UIRemodel.Design.Type1 == design);
			mascot.EnableRuby2 (UIRemodel.Design.Type2 == design);

			do { yield return null;
			} while(!remodel.IsCompleteShow);
		}
	}
}
