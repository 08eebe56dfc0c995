/*
 * Reveals drawn weapons one at a time as a graph action: first mode resets DrawGacha's shared
 * DrawIndex to 0, next mode clears the previous weapon and advances it, and both fill the drop UI
 * and follow the animator through its phases. OnExecute only creates the enumerator and OnUpdate
 * steps it once per frame. After it ends, next mode reports false while weapons remain and true
 * after the last, so the graph can repeat it.
 */
using System.Collections;
using NodeCanvas;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Nordatro;

namespace GachaEngine
{
	public class EffectGetAction : EffectActionTask
	{
		public bool isFirst = false;

		private IEnumerator enumerator = null;

		protected override string info { get { return (isFirst ? "First" : "Next") + "Effect"; } }

		protected override void OnExecute()
		{
			this.enumerator = isFirst ? FirstEffect() : NextEffect();
		}

		protected override void OnUpdate()
		{
			// Each MoveNext runs the coroutine to its next yield, so one frame of the effect
			// passes per OnUpdate call.
			if (enumerator != null) {
				if (enumerator.MoveNext()) {
					return;
				}
				enumerator = null;
			}

			if (isFirst) {
				EndAction();
			} else {
				DrawGacha draw = DrawGacha.Instance;
				int weaponCount = draw.Result.user_weapons.Length;
				// With 10 weapons, DrawIndex 3 gives nextIndex 4 and a false result; DrawIndex 9
				// gives 10 and a true one.
				int nextIndex = draw.DrawIndex + 1;
				if (nextIndex < weaponCount) {
					EndAction(false);
				} else {
					EndAction();
				}
			}
		}

		IEnumerator FirstEffect()
		{
			DrawGacha draw = DrawGacha.Instance;
			draw.DrawIndex = 0;
			Model.UserWeapon userWeapon = draw.Result.user_weapons[draw.DrawIndex];
			// WeaponAssets is keyed by weapon id; EffectLoadAction passes all drawn weapons to
			// LoadWeaponAsset.
			AssetLoad.WeaponParts asset = draw.WeaponAssets[userWeapon.weapon_id];
			bool isNew = userWeapon.new_arrival;
			bool isMax = userWeapon.limit_break_max;
			int weaponId = userWeapon.weapon_id;
			int karma = userWeapon.mature_diff;
			Texture2D girl = asset.LoadTexture("stand_ll");
			Texture2D card = asset.LoadTexture("card");

			GachaScene.UIDrop.Animator.SetActive(true);
			GachaScene.UIDrop.Animator.ResetFlag();
			GachaScene.UIDrop.Animator.SetWeapon(weaponId, isNew, karma, card, girl);

			GachaScene.UIDrop.Info.Setup(userWeapon);

			GachaScene.UIDrop.Animator.SetNewArrival(isNew);
			GachaScene.UIDrop.Animator.SetMaximum(isMax);
			if (!isNew) {
				var setup = GachaScene.UIDrop.Animator.SetupEffect(userWeapon.weapon.element_id);
				while (setup.MoveNext()) { yield return null; }
			}

			var playing = AnimatorPlay();
			while (playing.MoveNext()) { yield return null; }
		}

		IEnumerator NextEffect()
		{
			DrawGacha draw = DrawGacha.Instance;
			GachaScene.UIDrop.Animator.ClearWeapon();

			draw.DrawIndex++;
			Model.UserWeapon userWeapon = draw.Result.user_weapons[draw.DrawIndex];
			AssetLoad.WeaponParts asset = draw.WeaponAssets[userWeapon.weapon_id];
			bool isNew = userWeapon.new_arrival;
			bool isMax = userWeapon.limit_break_max;
			int weaponId = userWeapon.weapon_id;
			int karma = userWeapon.mature_diff;
			Texture2D girl = asset.LoadTexture("stand_ll");
			Texture2D card = asset.LoadTexture("card");
			GachaScene.UIDrop.Animator.SetWeapon(weaponId, isNew, karma, card, girl);
			GachaScene.UIDrop.Animator.ResetFlag();

			GachaScene.UIDrop.Info.Setup(userWeapon);

			// Play is applied on a later animator update, so the loop below waits until Drop is
			// reported; otherwise AnimatorPlay would read the old state and pass straight through.
			GachaScene.UIDrop.Animator.Play("Drop");
			GachaScene.UIDrop.Animator.SetNewArrival(isNew);
			GachaScene.UIDrop.Animator.SetMaximum(isMax);
			if (!isNew) {
				var setup = GachaScene.UIDrop.Animator.SetupEffect(userWeapon.weapon.element_id);
				while (setup.MoveNext()) { yield return null; }
			}

			AnimatorStateInfo dropState;
			do {
				yield return null;
				dropState = GachaScene.UIDrop.Animator.State;
			} while (!dropState.IsName("Drop"));

			var playing = AnimatorPlay();
			while (playing.MoveNext()) { yield return null; }
		}

		IEnumerator AnimatorPlay()
		{
			// Each loop runs only while the state has its name, so a phase the animator never
			// enters passes at once.
			var state = GachaScene.UIDrop.Animator.State;

			while (state.IsName("Slash")) {
				yield return null;
				state = GachaScene.UIDrop.Animator.State;
			}

			// IsSkip is cleared before each skippable phase so a tap in one phase cannot skip the
			// next; a tap during a phase sets the matching skip bool.
			GachaScene.UIDrop.Toucher.IsSkip = false;
			while (state.IsName("Drop")) {
				if (GachaScene.UIDrop.Toucher.IsSkip) {
					GachaScene.UIDrop.Animator.SkipDrop();
				}
				yield return null;
				state = GachaScene.UIDrop.Animator.State;
			}

			GachaScene.UIDrop.Toucher.IsSkip = false;
			while (state.IsName("New")) {
				if (GachaScene.UIDrop.Toucher.IsSkip) {
					GachaScene.UIDrop.Animator.SkipNew();
				}
				yield return null;
				state = GachaScene.UIDrop.Animator.State;
			}

			GachaScene.UIDrop.Toucher.IsSkip = false;
			while (state.IsName("Upper")) {
				if (GachaScene.UIDrop.Toucher.IsSkip) {
					GachaScene.UIDrop.Animator.SkipUpper();
				}
				yield return null;
				state = GachaScene.UIDrop.Animator.State;
			}

			GachaScene.UIDrop.Toucher.IsSkip = false;
			while (state.IsName("Max")) {
				if (GachaScene.UIDrop.Toucher.IsSkip) {
					GachaScene.UIDrop.Animator.SkipMax();
				}
				yield return null;
				state = GachaScene.UIDrop.Animator.State;
			}

			while (state.IsName("NewNext") || state.IsName("UpperNext") || state.IsName("MaxNext")) {
				yield return null;
				state = GachaScene.UIDrop.Animator.State;
			}

			// Waits for End on any path before stopping this weapon's voice and sound effect.
			while (!state.IsName("End")) {
				yield return null;
				state = GachaScene.UIDrop.Animator.State;
			}

			GachaScene.UIDrop.Animator.StopGetVoice();
			GachaScene.UIDrop.Animator.StopGetSE();
		}
	}
}
