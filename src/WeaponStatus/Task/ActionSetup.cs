/*
 * Runs the opening of the status screen as a graph action. OnExecute switches the manager and UI
 * parts on and creates the LoadSetup coroutine. OnUpdate then steps that coroutine by hand once
 * per update, along with the queue of weapon loads it fills. The action ends only when the
 * coroutine has finished and the queue is empty.
 */
using LegacyNodeCanvas;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

namespace WeaponStatus.Task
{
	public class ActionSetup : CustomAcrionTask
	{

		private IEnumerator				enumerator;
		/// <summary>
		/// Weapon loads are added partway through LoadSetup, so the queue stays empty in early
		/// updates while enumerator is still running.
		/// </summary>
		private Queue<IEnumerator>		loadQueue	= new Queue<IEnumerator>();

		protected override string info { get { return "LoadSetup"; } }

		protected override void OnExecute ()
		{
			StatusManager.Instance.SetActive(true);
			StatusManager.UI.Picture.SetActive(true);
			StatusManager.UI.Header.SetActive(true);
			StatusManager.UI.Parameter.SetActive(true);
			StatusManager.UI.Menu.SetActive(true);
			StatusManager.UI.AnimatorEnable(true);

			enumerator = LoadSetup();
		}
			
		protected override void OnUpdate ()
		{
			// 読み込みが走っている限り実行.
			if (enumerator != null) {
				// Each MoveNext runs one step; once it returns false, the null marks setup as done
				// for the end check below.
				if (! enumerator.MoveNext()) {
					enumerator = null;
				}
			}

			// 武器データPackの読み込み終わりを判定
			if (0 < loadQueue.Count) {
				// Only the head of the queue is stepped, so weapon loads run one after another in
				// the order of data.Weapons.
				if (! loadQueue.Peek().MoveNext()) {
					loadQueue.Dequeue();
				}
			} else {
				// The queue can also be empty before LoadSetup has filled it, so the action ends
				// only once enumerator is null as well.
				if (enumerator == null) {
					EndAction();
				}
			}
		}


		private IEnumerator LoadSetup ()
		{
			StatusAsset asset = StatusManager.Asset;
			IEnumerator load = asset.LoadBG();
			// Each inner load is stepped one MoveNext per yield, so it advances once per OnUpdate
			// of this action.
			while (load.MoveNext()) { yield return null; }
			StatusManager.UI.BG.SetActive(true);
			StatusManager.UI.BG.SetMaterial(asset.Background());

			// デバッグ.
			if (StatusManager.IsDebug) {
				// In debug mode a user weapon is picked before StatusManager.Data is read below,
				// so the picked weapon is what gets shown.
				load = LoadDebug();
				while (load.MoveNext()) { yield return null; }
			}

			load = asset.LoadStatusAtlas();
			while (load.MoveNext()) { yield return null; }
			StatusManager.UI.Parameter.SetStatusAtlas(asset.StatusAtlas());


			// データの流し込み.
			StatusData data = StatusManager.Data;

			// The assistant button state comes from comparing ids, not from a field on the weapon.
			// A weapon shown without a user weapon (StatusManager.Show(Weapon)) is a preview: no
			// level or status values, no favourite, and its gem slots are shown empty.
			bool isAssistant = data.UserWeapon != null && data.UserWeapon.id == Nordatro.GameData.AssistantUserWeaponId;

			StatusManager.UI.Header.SetWeapon(data.CurrentWeapon);
			if (data.UserWeapon != null) StatusManager.UI.Header.SetUserWeapon(data.UserWeapon);

			StatusManager.UI.Parameter.SetWeapon(data.CurrentWeapon);
			if (data.UserWeapon != null) StatusManager.UI.Parameter.SetUserWeapon(data.UserWeapon);
			else StatusManager.UI.Parameter.Data.SetWeapon(data.CurrentWeapon);

			StatusManager.UI.Menu.SetFavorite(data.UserWeapon != null && data.UserWeapon.favorite);
			StatusManager.UI.Menu.SetAssistant(isAssistant);

			StatusManager.UI.Picture.Setup();
			StatusManager.UI.Picture.DragEnable(true);

			StatusManager.UI.SetShow(true);


			// Loading開始.
			foreach (var weapon in data.Weapons) {
				// Enqueuing only creates the iterators; they start when OnUpdate steps the head of
				// the queue.
				loadQueue.Enqueue(asset.LoadWeapon(weapon.id));
			}


			// アニメーション終わりの待機.
			var animator = StatusManager.UI.UIAnimator;
			// The yield comes first, so the check starts one update after SetShow. The loop exits
			// once the "Show" state has played past one full length (normalizedTime above 1).
			while (true) {
				yield return null;

				var info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Show") && 1f < info.normalizedTime) { break; }
			}

			// The values and gauges start counting up only after the show animation has finished.
			StatusManager.UI.Parameter.StartTween();
		}


		private IEnumerator LoadDebug ()
		{
			Model.UserWeapon[] uw = null;
			ApiCall.GetUserWeapons((d) => { uw = d.user_weapons; });
			// Polls until the callback assigns the array. There is no time limit.
			while (uw == null) { yield return null; }

			// ユーザーズ武器一覧から、ランダムでデータを取得.
			StatusManager.Data.SetUserWeapon( uw[Random.Range(0, uw.Length)] );
		}

	}
}
