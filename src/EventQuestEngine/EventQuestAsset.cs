/*
 * Caches event quest textures taken from asset bundles, so scene tasks can load them once, in
 * coroutine steps, and fetch them later by id. Each Load method is an IEnumerator that the caller
 * advances with MoveNext. It yields null while a bundle loads, then pulls a named texture from the
 * bundle before the bundle object is disposed. The dictionaries keep every id loaded so far and
 * skip ids already present. The unlock, dungeon background and map slots each hold a single
 * texture, which is swapped when a different id is requested. Clear passes every held texture to
 * AssetLoad.Unloader.Texture and empties the caches.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EventQuestEngine
{
	public class EventQuestAsset
	{
		private Texture2D mapTexture;
		// <PartnerId, Texture2D>
		private Dictionary<int, Texture2D> partnerBattle = new Dictionary<int, Texture2D>();
		/// <summary>
		/// Keyed by weapon_id, this holds the "stand_battle" texture of weapons that are not
		/// broken, while weaponDamageSB holds "damage_battle" for broken ones, so one weapon id can
		/// appear in both.
		/// </summary>
		private Dictionary<int, Texture2D> weaponStandSB = new Dictionary<int, Texture2D>();
		private Dictionary<int, Texture2D> weaponDamageSB = new Dictionary<int, Texture2D>();
		// <AreaId, Texture2D>
		private Dictionary<int, Texture2D> areaBanner = new Dictionary<int, Texture2D>();
		// <AdventId, Texture2D>
		private Dictionary<int, Texture2D> adventBanner = new Dictionary<int, Texture2D>();
		// アンロック画像
		private KeyTexture dungeonBG = new KeyTexture();
		/// <summary>
		/// Single-slot caches: each holds one id and its texture, and is reloaded only when a
		/// different id is requested or the texture is null.
		/// </summary>
		private KeyTexture areaUnlock = new KeyTexture();
		/// <summary>
		/// Clear resets id to 0 and texture to null; because the load methods test the texture for
		/// null first, the next load after Clear always reloads.
		/// </summary>
		public class KeyTexture
		{
			public int id;
			public Texture2D texture;
			public void Clear()
			{
				id = 0;
				texture = null;
			}
		}
		/// <summary>
		/// Returns null when LoadDeckAsset has not loaded the id, since TryGetValue leaves the out
		/// value at its default; the two weapon getters below work the same way.
		/// </summary>
		public Texture2D PartnerBattle(int id)
		{
			Texture2D texture;
			partnerBattle.TryGetValue(id, out texture);
			return texture;
		}
		public Texture2D WeaponStandSB(int id)
		{
			Texture2D texture;
			weaponStandSB.TryGetValue(id, out texture);
			return texture;
		}
		public Texture2D WeaponDamageSB(int id)
		{
			Texture2D texture;
			weaponDamageSB.TryGetValue(id, out texture);
			return texture;
		}
		/// <summary>
		/// Walks each deck's partners and weapons by one shared index up to the longer array. For
		/// example, 3 partners and 5 weapons give indices 0 to 4, with partners read only for 0 to
		/// 2. Bundle parts are opened once per texture_id or weapon_id across all decks through the
		/// two local maps, so a repeated id reuses a bundle that is already open.
		/// </summary>
		public IEnumerator LoadDeckAsset(Model.UserDeck[] userDecks)
		{
			var partnerCash = new Dictionary<int, AssetLoad.PartnerParts>();
			var weaponCash = new Dictionary<int, AssetLoad.WeaponParts>();
			foreach (var userDeck in userDecks)
			{
				int partnerCount = userDeck.user_partners.Length;
				int weaponCount = userDeck.user_weapons.Length;
				int max = Mathf.Max(partnerCount, weaponCount);
				for (int i = 0; i < max; i++)
				{
					if (i < partnerCount)
					{
						int partnerId = userDeck.user_partners[i].partner.texture_id;
						AssetLoad.PartnerParts partnerParts;
						if (!partnerCash.TryGetValue(partnerId, out partnerParts))
						{
							partnerParts = new AssetLoad.PartnerParts(partnerId);
							partnerCash.Add(partnerId, partnerParts);
							var load = partnerParts.LoadBundle();
							// Advances the bundle load to completion, yielding one frame per step
							// so that the caller's MoveNext loop spreads the load across frames.
							while (load.MoveNext()) { yield return null; }
						}
						if (!partnerBattle.ContainsKey(partnerId))
						{
							partnerBattle.Add(partnerId, partnerParts.LoadTexture("battle"));
						}
					}
					if (i < weaponCount)
					{
						int weaponId = userDeck.user_weapons[i].weapon_id;
						AssetLoad.WeaponParts weaponParts;
						if (!weaponCash.TryGetValue(weaponId, out weaponParts))
						{
							weaponParts = new AssetLoad.WeaponParts(weaponId);
							weaponCash.Add(weaponId, weaponParts);
							var load = weaponParts.LoadBundle();
							while (load.MoveNext()) { yield return null; }
						}
						// IsBreak decides which pose texture is loaded for this weapon.
						if (userDeck.user_weapons[i].IsBreak())
						{
							if (!weaponDamageSB.ContainsKey(weaponId))
							{
								weaponDamageSB.Add(weaponId, weaponParts.LoadTexture("damage_battle"));
							}
						}
						else
						{
							if (!weaponStandSB.ContainsKey(weaponId))
							{
								weaponStandSB.Add(weaponId, weaponParts.LoadTexture("stand_battle"));
							}
						}
					}
				}
			}
			// The parts are disposed only after every deck is done, which is why they sit in local
			// maps instead of using blocks; only the textures taken out remain.
			foreach (var cash in partnerCash)
			{
				cash.Value.Dispose();
			}
			foreach (var cash in weaponCash)
			{
				cash.Value.Dispose();
			}
		}
		/// <summary>
		/// Skips area texture_ids already in areaBanner, so a repeat call for the same list loads
		/// only new banners, and an id that appears twice in one list is loaded once.
		/// </summary>
		public IEnumerator LoadEventArea(Model.UserArea[] userAreas)
		{
			foreach (var userArea in userAreas)
			{
				int id = userArea.area.texture_id;
				if (areaBanner.ContainsKey(id)) { continue; }
				using (var asset = new AssetLoad.EventAreaParts(id))
				{
					var load = asset.LoadBundle();
					while (load.MoveNext()) { yield return null; }
					areaBanner.Add(id, asset.LoadTexture("banner"));
				}
			}
		}
		/// <summary>
		/// Returns null for ids that were never loaded.
		/// </summary>
		public Texture2D AreaBanner(int id)
		{
			return areaBanner.ContainsKey(id) ? areaBanner[id] : null;
		}
		public IEnumerator LoadAdventSchedule(Model.AdventSchedule[] adventSchedules)
		{
			foreach (var adventSchedule in adventSchedules)
			{
				int id = adventSchedule.banner_texture_id;
				if (adventBanner.ContainsKey(id)) { continue; }
				using (var asset = new AssetLoad.EventAdventParts(id))
				{
					var load = asset.LoadBundle();
					while (load.MoveNext()) { yield return null; }
					adventBanner.Add(id, asset.LoadTexture("banner"));
				}
			}
		}
		public Texture2D AdventBanner(int id)
		{
			return adventBanner.ContainsKey(id) ? adventBanner[id] : null;
		}
		/// <summary>
		/// Loads the area's "confirm" texture into the areaUnlock slot. If the slot already holds
		/// this id with a texture, it returns at once; otherwise the previous texture is unloaded
		/// first.
		/// </summary>
		public IEnumerator LoadUnlockConfirm(int id)
		{
			if (areaUnlock.texture == null || areaUnlock.id != id)
			{
				if (areaUnlock.texture != null) { AssetLoad.Unloader.Texture(areaUnlock.texture); }
				using (var asset = new AssetLoad.EventAreaParts(id))
				{
					var load = asset.LoadBundle();
					while (load.MoveNext()) { yield return null; }
					areaUnlock.id = id;
					areaUnlock.texture = asset.LoadTexture("confirm");
				}
			}
		}
		public Texture2D AreaUnlock()
		{
			return areaUnlock.texture;
		}
		/// <summary>
		/// Follows the same slot rule as LoadUnlockConfirm, using the "quest" texture of the
		/// background bundle.
		/// </summary>
		public IEnumerator LoadDungeonBG(int id)
		{
			if (dungeonBG.texture == null || dungeonBG.id != id)
			{
				if (dungeonBG.texture != null) { AssetLoad.Unloader.Texture(dungeonBG.texture); }
				using (var parts = new AssetLoad.BackgroundParts(id))
				{
					var load = parts.LoadBundle();
					while (load.MoveNext()) { yield return null; }
					dungeonBG.id = id;
					dungeonBG.texture = parts.LoadTexture("quest");
				}
			}
		}
		public Texture2D DungeonBG()
		{
			return dungeonBG.texture;
		}
		/// <summary>
		/// Always reloads the map, with no id check; mapTexture is replaced only after the new
		/// bundle finishes loading.
		/// </summary>
		public IEnumerator LoadDungeonMap(int id)
		{
			AssetLoad.Unloader.Texture(mapTexture);
			using (var asset = new AssetLoad.DungeonMapParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext()) { yield return null; }
				mapTexture = asset.LoadMap();
			}
		}
		public Texture2D DungeonMap()
		{
			return mapTexture;
		}
		/// <summary>
		/// Every cached texture is unloaded before the collections are cleared, because clearing
		/// first would drop the references the unloader needs; the map texture is handled last and
		/// set to null.
		/// </summary>
		public void Clear()
		{
			foreach (var cash in partnerBattle)
			{
				AssetLoad.Unloader.Texture(cash.Value);
			}
			foreach (var cash in weaponStandSB)
			{
				AssetLoad.Unloader.Texture(cash.Value);
			}
			foreach (var cash in weaponDamageSB)
			{
				AssetLoad.Unloader.Texture(cash.Value);
			}
			foreach (var cash in areaBanner)
			{
				AssetLoad.Unloader.Texture(cash.Value);
			}
			foreach (var cash in adventBanner)
			{
				AssetLoad.Unloader.Texture(cash.Value);
			}
			if (dungeonBG.texture != null) { AssetLoad.Unloader.Texture(dungeonBG.texture); }
			if (areaUnlock.texture != null) { AssetLoad.Unloader.Texture(areaUnlock.texture); }
			// Clear
			partnerBattle.Clear();
			weaponStandSB.Clear();
			weaponDamageSB.Clear();
			areaBanner.Clear();
			adventBanner.Clear();
			dungeonBG.Clear();
			areaUnlock.Clear();
			AssetLoad.Unloader.Texture(mapTexture); mapTexture = null;
		}
	}
}
