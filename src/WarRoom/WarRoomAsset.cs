/*
 * Loads and caches the war room's textures and effect: area and advent banners keyed by id, one
 * unlock banner, the move effect, partner and weapon textures, and room stamps. Load methods are
 * enumerators the caller steps to completion before reading the matching getter. Clear waits for
 * any running stamp load, then unloads the cached banner and stamp textures, empties the
 * dictionaries and releases the girl and soul textures.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;
using Nordatro;
using System.Collections;
using AssetLoad;

namespace WarRoom
{
	public class WarRoomAsset
	{
		Dictionary<int, Texture2D> areaBanners = new Dictionary<int, Texture2D>();
		Texture2D unlockBanner = null;
		EffectAnimation moveEffectAsset = null;
		GameObject moveEffectObject = null;

		Dictionary<int, Texture2D> adventBanners = new Dictionary<int, Texture2D>();

		GirlsTexture girls = new GirlsTexture();
		SoulsTexture souls = new SoulsTexture();

		Dictionary<int, Texture2D> stampImages = new Dictionary<int, Texture2D>();
		/// <summary>
		/// Set while a stamp bundle loads and cleared by its Detach callback; stamp loads and Clear
		/// wait on it, so only one stamp load runs at a time.
		/// </summary>
		bool stampLoadLocked = false;

		public IEnumerator LoadAreaBanner(int id)
		{
			// Cached ids return at once, so each area banner bundle loads only once until Clear.
			if (areaBanners.ContainsKey(id)) yield break;

			using (var asset = new EventAreaParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext()) { yield return null; }

				areaBanners[id] = asset.LoadTexture("banner");
			}
		}

		public Texture2D AreaBanner(int id)
		{
			return areaBanners.TryGetValue(id);
		}

		public IEnumerator LoadUnlockBanner(int id)
		{
			// Only one unlock banner is kept, and the previous texture is unloaded before the next
			// one loads.
			if (unlockBanner != null)
			{
				Unloader.Texture(unlockBanner);
			}

			using (var asset = new EventAreaParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext()) { yield return null; }

				unlockBanner = asset.LoadTexture("confirm");
			}
		}

		public Texture2D UnlockBanner()
		{
			return unlockBanner;
		}

		public IEnumerator LoadMoveEffect()
		{
			if (moveEffectAsset != null) yield break;

			moveEffectAsset = new EffectAnimation(27);
			var load = moveEffectAsset.LoadBundle();
			while (load.MoveNext()) { yield return null; }

			moveEffectObject = moveEffectAsset.LoadObject("effect_l");
		}

		public GameObject MoveEffectObject()
		{
			return moveEffectObject;
		}

		public IEnumerator UnloadMoveEffect()
		{
			// The asset reference is reset only after the close callback fires, which lets
			// LoadMoveEffect load the effect again.
			if (moveEffectAsset == null) yield break;

			moveEffectObject = null;

			bool closed = false;
			moveEffectAsset.Close(() =>
			{
				closed = true;
			});

			while (!closed) { yield return null; }

			moveEffectAsset = null;
		}

		public IEnumerator LoadAdventBanner(int id)
		{
			if (adventBanners.ContainsKey(id)) yield break;

			using (var asset = new EventAdventParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext()) { yield return null; }

				adventBanners[id] = asset.LoadTexture("banner");
			}
		}

		public Texture2D AdventBanner(int id)
		{
			return adventBanners.TryGetValue(id);
		}

		/// <summary>
		/// デッキ情報リストからアセットを取得
		/// </summary>
		public IEnumerator LoadDeckAsset(UserDeck[] userDecks)
		{
			List<RMakenTexture> loadList = new List<RMakenTexture>();

			foreach (var userDeck in userDecks)
			{
				int partnerCount = userDeck.user_partners.Length;
				int weaponCount = userDeck.user_weapons.Length;

				// Partners and weapons share one loop up to the longer list. For example, 3
				// partners and 5 weapons give 5 passes, with partner loads on the first 3 and
				// weapon loads on all 5.
				var max = Mathf.Max(partnerCount, weaponCount);

				for (int i = 0; i < max; i++)
				{
					if (i < partnerCount)
					{
						var id = userDeck.user_partners[i].partner.texture_id;

						loadList.Add(souls.LoadBattle(id,true,false));
					}

					if (i < weaponCount)
					{
						var tex = girls.LoadBattle(userDeck.user_weapons[i].weapon_id, userDeck.user_weapons[i].IsBreak(), true, false);
						loadList.Add(tex);
					}
				}
			}

			/// ロード完了まで待機
			while (!loadList.AllData(tex => tex.complete))
			{
				// Checked once per frame until every queued texture reports complete.
				yield return null;
			}
		}

		/// <summary>
		/// テクスチャをGetする
		/// </summary>
		public Texture2D PartnerBattle(int id)
		{
			return souls.GetBattle(id).TryGetTexture();
		}

		public Texture2D WeaponBattle(UserWeapon uWeapon)
		{
			return girls.GetBattle(uWeapon.weapon_id, uWeapon.IsBreak()).TryGetTexture();
		}

		public void LoadPartnerStand(int id)
		{
			souls.LoadStandM(id,true,false);
		}

		public Texture2D PartnerStand(int id)
		{
			return souls.GetStandM(id).TryGetTexture();
		}

		public void LoadGirlFace(UserWeapon uWeapon)
		{
			girls.LoadFaceInfo(uWeapon.weapon_id, uWeapon.IsBreak(),true,false);
		}

		public Texture2D GetGirlFace(UserWeapon uWeapon)
		{
			return girls.GetFaceInfo(uWeapon.weapon_id, uWeapon.IsBreak()).TryGetTexture();
		}


		public void LoadStamp(int id)
		{
			// Returns immediately; the texture is stored in stampImages only when the coroutine
			// finishes.
			Nordatro.Coroutine.Entry(LoadStampImage(id));
		}

		IEnumerator LoadStampImage(int id)
		{
			while (stampLoadLocked)
			{
				yield return null;
			}

			// The cache check comes after the wait, so a request queued behind a load of the same
			// id stops here without loading again.
			if (stampImages.ContainsKey(id)) yield break;

			stampLoadLocked = true;

			var asset = new RoomStamp();

			var bundle = asset.LoadBundle();
			while (bundle.MoveNext()) { yield return null; }

			var load = asset.LoadStampAsync(id);
			while (load.MoveNext()) { yield return null; }

			stampImages[id] = load.Current;

			// The lock is released in the Detach callback, not here, so the next stamp load waits
			// until the bundle has detached.
			asset.Detach(CloseStampAsset);
		}

		void CloseStampAsset()
		{
			stampLoadLocked = false;
		}

		public Texture2D GetStamp(int id)
		{
			return stampImages.TryGetValue(id);
		}

		public IEnumerator Clear()
		{
			while (stampLoadLocked)
			{
				yield return null;
			}

			foreach (var item in areaBanners)
			{
				Unloader.Texture(item.Value);
			}

			foreach (var item in adventBanners)
			{
				Unloader.Texture(item.Value);
			}

			foreach (var item in stampImages)
			{
				Unloader.Texture(item.Value);
			}

			Unloader.Texture(unlockBanner);

			areaBanners.Clear();
			adventBanners.Clear();
			stampImages.Clear();

			girls.AllRelease();
			souls.AllRelease();
		}
	}
}
