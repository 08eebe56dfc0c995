/*
 * Caches the quest screens' textures in one dictionary per kind, keyed by id, and serves them
 * through lookups that return null for unknown ids. Each Load method fills a cache from asset
 * bundles. It steps the bundle's LoadBundle enumerator to completion, yielding null once per step
 * so a caller can spread the work across frames, then takes the textures out and disposes the
 * bundle. Ids already cached are skipped, so a repeated load only fetches new entries.
 * UnloadDungeon unloads just the dungeon textures, while Clear unloads and empties every
 * dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model;

namespace QuestEngine
{
	public class QuestAsset
	{
		// エリアバナー
		Dictionary<int, Texture2D> areaBanner = new Dictionary<int, Texture2D> ();

		// ダンジョンバナー
		Dictionary<int, Texture2D> dungeonBanner = new Dictionary<int, Texture2D> ();

		// ダンジョン画像
		Dictionary<int, Texture2D> dungeonImage = new Dictionary<int, Texture2D> ();

		// パートナーバトル
		Dictionary<int, Texture2D> partnerBattle = new Dictionary<int, Texture2D> ();

		// 武器立ち画像
		Dictionary<int, Texture2D> weaponStandSB = new Dictionary<int, Texture2D> ();

		// 武器しょぼん画像
		Dictionary<int, Texture2D> weaponDamageSB = new Dictionary<int, Texture2D> ();

		public IEnumerator LoadArea (UserArea[] userAreas)
		{
			// One area bundle serves every area banner. It is created on the first uncached id and
			// reused for the rest. If every id is already cached it stays null, and nothing is
			// loaded or disposed.
			AssetLoad.AreaParts asset = null;
			foreach (UserArea userArea in userAreas) {
				if (!areaBanner.ContainsKey (userArea.area_id)) {
					if (asset == null) {
						asset = new AssetLoad.AreaParts ();
						IEnumerator load = asset.LoadBundle ();
						while (load.MoveNext ()) {
							yield return null;
						}
					}
					// If an area id appears twice in userAreas, the ContainsKey check skips the
					// second copy, so Add never sees a duplicate key.
					areaBanner.Add (userArea.area_id, asset.LoadBanner (userArea.area_id));
				}
			}

			if (asset != null) {
				asset.Dispose ();
			}
		}

		public Texture2D AreaBanner (int id)
		{
			Texture2D result;
			areaBanner.TryGetValue (id, out result);
			return result;
		}

		public IEnumerator LoadDungeon (UserDungeon[] userDungeons)
		{
			foreach (var userDungeon in userDungeons) {
				int id = userDungeon.dungeon.background_id;
				bool containBanner = dungeonBanner.ContainsKey (id);
				bool containImage = dungeonImage.ContainsKey (id);
				// The bundle is skipped only when both textures exist. For example, if only the
				// banner for id 5 is cached, the bundle is still opened to fetch the image.
				if (containBanner && containImage) {
					continue;
				}
				// Each dungeon opens its own bundle by background id, and the using block disposes
				// it once its textures are taken. Dungeons that share a background id reuse the
				// first one's textures.
				using (AssetLoad.BackgroundParts asset = new AssetLoad.BackgroundParts (id)) {
					IEnumerator load = asset.LoadBundle ();
					while (load.MoveNext ()) {
						yield return null;
					}

					// ダンジョンバナーの追加
					if (!containBanner) {
						dungeonBanner.Add (id, asset.LoadTexture ("quest_btn"));
					}

					// ダンジョン画像の追加
					if (!containImage) {
						dungeonImage.Add (id, asset.LoadTexture ("quest"));
					}
				}
			}
		}

		/// <summary>
		/// Unloads each cached dungeon texture before clearing, so lookups return null until
		/// LoadDungeon runs again.
		/// </summary>
		public void UnloadDungeon ()
		{
			foreach (var pair in dungeonBanner) {
				AssetLoad.Unloader.Texture (pair.Value);
			}
			foreach (var pair in dungeonImage) {
				AssetLoad.Unloader.Texture (pair.Value);
			}
			dungeonBanner.Clear ();
			dungeonImage.Clear ();
		}

		/// <summary>ダンジョンバナー</summary>
		public Texture2D DungeonBanner (int id)
		{
			Texture2D result;
			dungeonBanner.TryGetValue (id, out result);
			return result;
		}

		/// <summary>ダンジョン画像</summary>
		public Texture2D DungeonImage (int id)
		{
			Texture2D result;
			dungeonImage.TryGetValue (id, out result);
			return result;
		}

		public IEnumerator LoadDeckAsset (UserDeck[] userDecks)
		{
			// Bundles are cached per partner texture id and weapon id for the whole call. A
			// partner or weapon that appears in several decks loads its bundle once, and all
			// bundles are disposed only after every deck is processed.
			var partnerCash = new Dictionary<int, AssetLoad.PartnerParts> ();
			var weaponCash = new Dictionary<int, AssetLoad.WeaponParts> ();
			foreach (var userDeck in userDecks) {
				int partnerCount = userDeck.user_partners.Length;
				int weaponCount = userDeck.user_weapons.Length;
				int max = Mathf.Max (partnerCount, weaponCount);
				// Partners and weapons are walked in one loop up to the longer list. With 3
				// partners and 5 weapons, indices 0 to 2 handle both lists and indices 3 to 4
				// handle only weapons.
				for (int i = 0; i < max; i++) {
					if (i < partnerCount) {
						int id = userDeck.user_partners [i].partner.texture_id;
						AssetLoad.PartnerParts partnerParts;
						if (!partnerCash.TryGetValue (id, out partnerParts)) {
							partnerParts = new AssetLoad.PartnerParts (id);
							partnerCash.Add (id, partnerParts);
							IEnumerator load = partnerParts.LoadBundle ();
							while (load.MoveNext ()) {
								yield return null;
							}
						}
						if (!partnerBattle.ContainsKey (id)) {
							partnerBattle.Add (id, partnerParts.LoadTexture ("battle"));
						}
					}

					if (i < weaponCount) {
						int id = userDeck.user_weapons [i].weapon_id;
						AssetLoad.WeaponParts weaponParts;
						if (!weaponCash.TryGetValue (id, out weaponParts)) {
							weaponParts = new AssetLoad.WeaponParts (id);
							weaponCash.Add (id, weaponParts);
							IEnumerator load = weaponParts.LoadBundle ();
							while (load.MoveNext ()) {
								yield return null;
							}
						}
						// A broken weapon gets the damage texture and an intact one gets the stand
						// texture. The same weapon id can land in both dictionaries if decks hold
						// it in both conditions.
						if (userDeck.user_weapons [i].IsBreak ()) {
							if (!weaponDamageSB.ContainsKey (id)) {
								weaponDamageSB.Add (id, weaponParts.LoadTexture ("damage_battle"));
							}
						} else {
							if (!weaponStandSB.ContainsKey (id)) {
								weaponStandSB.Add (id, weaponParts.LoadTexture ("stand_battle"));
							}
						}
					}
				}
			}
			foreach (var cash in partnerCash) {
				cash.Value.Dispose ();
			}
			foreach (var cash in weaponCash) {
				cash.Value.Dispose ();
			}
		}

		/// <summary>パートナーバトル</summary>
		public Texture2D PartnerBattle (int id)
		{
			Texture2D result;
			partnerBattle.TryGetValue (id, out result);
			return result;
		}

		/// <summary>武器立ち画像</summary>
		public Texture2D WeaponStandSB (int id)
		{
			Texture2D result;
			weaponStandSB.TryGetValue (id, out result);
			return result;
		}

		/// <summary>武器しょぼん画像</summary>
		public Texture2D WeaponDamageSB (int id)
		{
			Texture2D result;
			weaponDamageSB.TryGetValue (id, out result);
			return result;
		}

		/// <summary>
		/// Unloads every cached texture, the dungeon ones through UnloadDungeon, then empties all
		/// the dictionaries.
		/// </summary>
		public void Clear ()
		{
			UnloadDungeon ();

			foreach (var pair in areaBanner) {
				AssetLoad.Unloader.Texture (pair.Value);
			}
			foreach (var pair in partnerBattle) {
				AssetLoad.Unloader.Texture (pair.Value);
			}
			foreach (var pair in weaponStandSB) {
				AssetLoad.Unloader.Texture (pair.Value);
			}
			foreach (var pair in weaponDamageSB) {
				AssetLoad.Unloader.Texture (pair.Value);
			}
			areaBanner.Clear ();
			partnerBattle.Clear ();
			weaponStandSB.Clear ();
			weaponDamageSB.Clear ();
		}
	}
}
