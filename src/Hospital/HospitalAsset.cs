/*
 * Holds the textures and effect used by the hospital screens and loads them through iterators that
 * the caller steps until they end. Weapon images are released before replacements load. Character
 * and heart assets load once and stay until Clear releases everything, face textures included.
 */
namespace Hospital {
	using AssetLoad;
	using Nordatro;
	using Model;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class HospitalAsset {
		private EffectAnimation heartAsset = null;
		private GirlsTexture girls = new GirlsTexture();

		public IMakenTexture CarteWeapon { get; private set; }
		public IMakenTexture StandWeapon { get; private set; }
		public IMakenTexture DamageWeapon { get; private set; }
		public Texture2D StandRidy { get; private set; }
		public Texture2D StandCran { get; private set; }
		public Texture2D WelcomeCran { get; private set; }
		public Texture2D BashfulCran { get; private set; }
		public GameObject HeartEffect { get; private set; }

		/// <summary>
		/// Broken weapons use the damage image and others the standing one; the previous image is
		/// released first.
		/// </summary>
		public IEnumerator LoadCarteWeapon(UserWeapon uWeapon) {
			if (CarteWeapon != null) {
				CarteWeapon.Release();
			}
			if (uWeapon.IsBreak()) {
				CarteWeapon = Asset.WeaponLoader.LoadDamageS1(uWeapon.weapon_id, false);
			} else {
				CarteWeapon = Asset.WeaponLoader.LoadStandS1(uWeapon.weapon_id, false);
			}
			while (!CarteWeapon.complete) {
				yield return null;
			}
		}

		public IEnumerator LoadCran() {
			// The bundle is disposed after both textures are read, and the textures themselves are
			// freed later by UnloadCran.
			using (RepairParts asset = new RepairParts()) {
				IEnumerator load = asset.LoadBundle();
				while (load.MoveNext()) {
					yield return null;
				}
				IEnumerator<Texture2D> loadTex = asset.LoadTextureAsync("chara_cran_repair");
				while (loadTex.MoveNext()) {
					yield return null;
				}
				WelcomeCran = loadTex.Current;
				loadTex = asset.LoadTextureAsync("chara_cran_repair_1");
				while (loadTex.MoveNext()) {
					yield return null;
				}
				BashfulCran = loadTex.Current;
			}
		}

		public void UnloadCran() {
			Unloader.Texture(WelcomeCran);
			WelcomeCran = null;
			Unloader.Texture(BashfulCran);
			BashfulCran = null;
		}

		public IEnumerator LoadSpeedRepair(int weaponId) {
			// Drops the previous stand and damage images so repeated calls don't hold two sets.
			ClearWeapon();

			StandWeapon = Asset.WeaponLoader.LoadStandLL(weaponId, false);
			DamageWeapon = Asset.WeaponLoader.LoadDamageLL(weaponId, false);
			// Both images load at once, and the loop waits for whichever finishes last.
			while (!StandWeapon.complete || !DamageWeapon.complete) {
				yield return null;
			}
			// The heart effect is loaded once and reused on later calls until Clear.
			if (heartAsset == null) {
				heartAsset = new EffectAnimation(29);
				IEnumerator load = heartAsset.LoadBundle();
				while (load.MoveNext()) {
					yield return null;
				}
				HeartEffect = heartAsset.LoadObject("effect_m");
			}
			// Character textures load only while null, so later calls reuse them.
			if (StandCran == null) {
				using (CharacterParts asset = new CharacterParts(19)) {
					IEnumerator load = asset.LoadBundle();
					while (load.MoveNext()) {
						yield return null;
					}
					IEnumerator<Texture2D> loadTex = asset.LoadTextureAsync("0019_000");
					while (loadTex.MoveNext()) {
						yield return null;
					}
					StandCran = loadTex.Current;
				}
			}
			if (StandRidy == null) {
				using (CharacterParts asset = new CharacterParts(3)) {
					IEnumerator load = asset.LoadBundle();
					while (load.MoveNext()) {
						yield return null;
					}
					IEnumerator<Texture2D> loadTex = asset.LoadTextureAsync("0003_100");
					while (loadTex.MoveNext()) {
						yield return null;
					}
					StandRidy = loadTex.Current;
				}
			}
		}

		public void LoadGirlFace(UserWeapon uWeapon) {
			girls.LoadFaceInfo(uWeapon.weapon_id, uWeapon.IsBreak(), true, false);
		}

		public Texture2D GetGirlFace(UserWeapon uWeapon) {
			return girls.GetFaceInfo(uWeapon.weapon_id, uWeapon.IsBreak()).TryGetTexture();
		}

		public void ClearWeapon() {
			if (StandWeapon != null) {
				StandWeapon.Release();
				StandWeapon = null;
			}
			if (DamageWeapon != null) {
				DamageWeapon.Release();
				DamageWeapon = null;
			}
		}

		/// <summary>
		/// Releases every asset held here and nulls the references, so each load method starts over
		/// on its next call.
		/// </summary>
		public void Clear() {
			if (CarteWeapon != null) {
				CarteWeapon.Release();
				CarteWeapon = null;
			}
			if (heartAsset != null) {
				heartAsset.Close(null);
				heartAsset = null;
				HeartEffect = null;
			}
			ClearWeapon();
			UnloadCran();
			Unloader.Texture(StandCran);
			StandCran = null;
			Unloader.Texture(StandRidy);
			StandRidy = null;
			girls.AllRelease();
		}
	}
}
