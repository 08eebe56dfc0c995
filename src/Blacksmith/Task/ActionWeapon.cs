/*
 * Action for the weapon list. Load shows the loading overlay and requests the player's weapons
 * while loading parts, then clears DeckData, stores the list and marks the scene loaded. Reinforce
 * and Remodel hide the work panel and mascot, show the weapon list for that type, and play the
 * cut-in the first time. OnBack from either of them sends the formation menu event.
 */
using System;
using System.Collections;
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;
using Model;

namespace Blacksmith.Task
{
	public class ActionWeapon : BlacksmithActionTask
	{
		public enum Type { Load, Reinforce, Remodel }

		public	  Type	    type;
		private IEnumerator	enumerator;

		protected override string info { get { return "Weapon" + type; } }

		protected override void OnExecute()
		{
			base.OnExecute ();

			if (type == Type.Load) {
				SceneFront.TryShowLoading (true, true);
				enumerator = LoadWeapon ();
			}

			if (type == Type.Reinforce) {
				Reinforce ();
			}

			if (type == Type.Remodel) {
				Remodel ();
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null && !enumerator.MoveNext ()) {
				enumerator = null;
			}

			// Reinforce and Remodel run no coroutine, so they end as soon as the scene is enabled,
			// while Load also waits for its coroutine to finish.
			if (enumerator == null && BlacksmithManager.Scene.IsEnable) {
				EndAction ();
			}
		}

		protected override void OnBack()
		{
			if (type == Type.Reinforce || type == Type.Remodel) {
				SceneManager.TrySendEvent (SceneSendKey.FormationMenu);
			}
		}

		private IEnumerator LoadWeapon()
		{
			// 魔法陣から飛んできた場合は問答無用で読み込みなおす
			UserWeaponList list = null;
			ApiCall.GetUserWeapons((res) => list = res);

			var parts = BlacksmithManager.Asset.LoadParts ();
			while( parts.MoveNext() ) {
				yield return null;
			}

			while( list == null ) {
				yield return null;
			}

			// DeckData is emptied only after the list arrives, then refilled through
			// SetUserWeapon.
			DeckData.AllClear ();
			BlacksmithManager.Data.SetUserWeapon (list);
			BlacksmithManager.Scene.LoadFinish ();
		}

		private void Reinforce()
		{
			SceneFront.TryShowLoading (false, true);
			BlacksmithManager.UI.Reinforce.SetActive (false);
			BlacksmithManager.Front.Mascot.SetActive (false);

			BlacksmithManager.UI.Weapon.SetActive (true);
			BlacksmithManager.UI.Weapon.Setup (WorkType.Reinforce);
			BlacksmithManager.UI.Menu.SetActive (true);
			BlacksmithManager.UI.Menu.SetPath ("強化");

			// The FSM flag limits the cut-in to one showing until ActionStandby clears the state.
			if (!BlacksmithManager.State.CutinRidy) {
				BlacksmithManager.State.CutinRidy = true;
				BlacksmithManager.Front.CutinRidy.Show (WorkType.Reinforce);
			}
			TutorialReinforce ();
		}

		private void Remodel()
		{
			SceneFront.TryShowLoading (false, true);
			BlacksmithManager.UI.Remodel.SetActive (false);
			BlacksmithManager.Front.Mascot.SetActive (false);

			BlacksmithManager.UI.Weapon.SetActive (true);
			BlacksmithManager.UI.Weapon.Setup (WorkType.Remodel);
			BlacksmithManager.UI.Menu.SetActive (true);
			BlacksmithManager.UI.Menu.SetPath ("改造");

			if (!BlacksmithManager.State.CutinRidy) {
				BlacksmithManager.State.CutinRidy = true;
				BlacksmithManager.Front.CutinRidy.Show (WorkType.Remodel);
			}
		}
	}
}
