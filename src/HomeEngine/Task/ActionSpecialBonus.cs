/*
 * Plays the special daily-login-bonus presentation as a NodeCanvas action task. OnExecute clears
 * the unreceived flag and primes a hand-driven enumerator. OnUpdate steps it once per frame and
 * ends the action when it finishes, or at once if nothing was started. The enumerator lowers the
 * BGM, fades in a white mask, requests the bonus from the API and loads the assets, then builds
 * the BonusCanvas behind the mask and reveals it. It plays the get animations, waits until
 * BonusCanvas.OnClose sets IsClose, restores the volume, plays the close animation and unloads.
 */
using UnityEngine;
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using HomeEngine.UI;
using Menu;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Model;

namespace HomeEngine.Task {

	public class ActionSpecialBonus : HomeSetupTask {
		protected override string info { get { return "SpecialBonus"; } }
		/// <summary>
		/// Stepped by hand rather than run as a Unity coroutine; null means no presentation is
		/// running, which OnUpdate treats as finished.
		/// </summary>
		IEnumerator specialBonus;

		protected override void OnExecute()
		{
			var data = HomeScene.State.Data.MyData;
			if (data.has_unreceived_daily_login_bonus) {
				// Cleared before the request, so running this task again in the same session finds
				// the flag false and skips the presentation.
				data.has_unreceived_daily_login_bonus = false;
				specialBonus = SpecialBonus();
				// The first MoveNext runs synchronously up to the first yield, so the BGM, the
				// volume tween, the mask fade and the API request all start inside OnExecute.
				specialBonus.MoveNext();
			}
		}
		
		protected override void OnUpdate()
		{
			if (specialBonus != null && !specialBonus.MoveNext()) {
				specialBonus = null;
			}
			// Also reached on the first update when OnExecute found no unreceived bonus, so the
			// action ends immediately.
			if (specialBonus == null) {
				EndAction();
			}
		}

		IEnumerator SpecialBonus()
		{
			SoundController.PlayBGM(UserManager.homeBgmId);
			var volume = GameData.VolumeBGM;
			// Lowers the BGM to 40% of the stored setting over 0.6 s; for example, a volume of 1.0
			// fades to 0.4.
			var volTween = DOTween.To(() => volume, val => SoundController.SetVolumeBGM(val), volume * 0.4f, 0.6f);
			// Nulling on completion tells the restore step whether this tween is still running and
			// must be killed.
			volTween.OnComplete(() => volTween = null);

			var bonus = HomeScene.Bonus;
			bonus.SetActive(true);
			bonus.ShowBonus(false);
			// The mask fades to opaque over 0.7 s after a 0.5 s delay, covering the screen while
			// the data and assets arrive.
			var tween = bonus.ShowWhiteMask(0.7f, 0.5f);

			DailyLoginBonusGroupList bonusData = null;
			ApiCall.ReceiveDailyLoginBonus(data => bonusData = data);
			// Polls each frame until the callback assigns the list.
			while (bonusData == null) {
				yield return null;
			}

			var asset = HomeScene.State.Asset;
			var assetLoad = asset.LoadSpecialBonus();
			// Drains the asset loader one step per frame inside this enumerator.
			while (assetLoad.MoveNext()) {
				yield return null;
			}

			SceneFront.TryShowLoading(false, true);
			// The bonus content is swapped in only once the mask is fully opaque, so the change
			// happens behind it.
			while (tween.IsPlaying()) {
				yield return null;
			}

			bonus.ShowBonus(true);
			bonus.SetTexture(asset.BonusLuminance, asset.BonusChrominance);
			bonus.Setup(bonusData);
			tween = bonus.HideWhiteMask(0.5f);
			while (tween.IsPlaying()) {
				yield return null;
			}

			var bonusGet = false;
			foreach (var item in bonus.BonusItems) {
				// Uses |= rather than Any so that every item with a pending get starts its
				// animation, not only the first.
				bonusGet |= item.PlayGetAnimation();
			}
			if (bonusGet) {
				SoundController.PlaySE(Nordatro.Sound.SE.Chokyouka);
			}

			if (bonusGet) {
				// A 0.5 s countdown on frame deltas separates the group get animations from the
				// per-day ones.
				var wait = 0.5f;
				while (0 < wait) {
					yield return null;
					wait -= Time.deltaTime;
				}
			}

			var miniBonusGet = false;
			foreach (var item in bonus.BonusItems) {
				foreach (var dayItem in item.DayItems) {
					miniBonusGet |= dayItem.PlayGetAnimation();
				}
			}
			if (miniBonusGet) {
				SoundController.PlaySE(Nordatro.Sound.SE.Chokyouka);
			}

			if (bonusGet || miniBonusGet) {
				// One extra frame lets the Animators enter Show; before that, IsGetAnimation reads
				// the previous state and would report the animations as finished.
				yield return null;
			}

			while (bonus.BonusItems.Any(item => item.IsGetAnimation() || item.DayItems.Any(dayItem => dayItem.IsGetAnimation()))) {
				yield return null;
			}

			// Reset before waiting; only BonusCanvas.OnClose sets it back to true, and the loop
			// has no other exit.
			bonus.IsClose = false;
			while (!bonus.IsClose) {	// 待機
				yield return null;
			}

			if (volTween != null) {
				// Killed if still running, so two tweens never drive the BGM volume at the same
				// time.
				volTween.Kill();
			}
			// Ramps from the current volume back to the original over 0.4 s, then sets the final
			// value once more with true as the second argument.
			volTween = DOTween.To(() => SoundController.GetVolumeBGM(), val => SoundController.SetVolumeBGM(val), volume, 0.4f)
				.OnComplete(() => SoundController.SetVolumeBGM(volume, true));

			bonus.PlayCloseAnimation();
			while (true) {
				// Yields before checking, because on the frame Play is called the Animator is not
				// yet in Hide and IsCloseAnimation would return false.
				yield return null;
				if (!bonus.IsCloseAnimation()) {
					break;
				}
			}

			bonus.ShowBonus(false);
			// Destroys any leftover get effects on groups and days before the assets are unloaded.
			foreach (var item in bonus.BonusItems) {
				item.ClearBonusGet();
			}

			var unload = HomeScene.State.Asset.UnloadSpecialBonus();
			while (unload.MoveNext()) {
				yield return null;
			}
			
			bonus.SetActive(false);
		}
	}
}
