/*
 * Caches the textures and sprites that the area battle screens show. Backgrounds and the user's
 * and opponent's weapon and NPC images each use one TextureData slot, and that slot is reloaded
 * only when the requested id, or id and file name, changes. Weapon and NPC images keyed by id are
 * loaded by coroutines that the LoadEnqueue methods queue and that LoadAssetQueue advances one
 * step per call. Sprites are made from cached textures on first request. Clear releases
 * everything, but it waits to release weapon or NPC dictionaries until their queue has no work.
 */
using UnityEngine;
using System;
using AreaBattle.UI;
using System.Collections;
using System.Collections.Generic;
using Model;

namespace AreaBattle
{
	//--------------------------------------
	// Texture Data
	//--------------------------------------
	public class TextureData
	{
		public string name;
		public Texture2D texture;
		/// <summary>
		/// -1 marks an empty slot, so a load call with id -1 matches an empty slot and returns
		/// without loading anything.
		/// </summary>
		public int id = -1;

		/// <summary>
		/// Resetting id and name after releasing the texture makes the next load call with a real
		/// id miss the cache and reload.
		/// </summary>
		public void Unload()
		{
			AssetLoad.Unloader.Texture(texture);
			texture = null;
			name = null;
			id = -1;
		}
	}

	//--------------------------------------
	// Area Battle Asset
	//--------------------------------------
	public class AreaBattleAsset
	{
		/// <summary>
		/// Set by Clear while a queue still has work; LoadAssetQueue then runs the unload once the
		/// coroutine at the head finishes.
		/// </summary>
		private bool isUnloadWeapon = false;
		private bool isUnloadNPC = false;

		//--------------------------------------
		// Asset Data
		//--------------------------------------
		private TextureData battleAreaTexture = new TextureData();
		private TextureData trespassAreaTexture = new TextureData();
		private TextureData rankingAreaTexture = new TextureData();
		private TextureData userWeaponTexture = new TextureData();
		private TextureData userNPCTexture = new TextureData();
		private TextureData otherWeaponTexture = new TextureData();
		private TextureData otherNPCTexture = new TextureData();
		/// <summary>
		/// Filled only by the queued LoadWeapon and LoadNPC coroutines, one dictionary per file
		/// name, keyed by weapon or NPC id.
		/// </summary>
		private Dictionary<int, Texture2D> weaponStandLL = new Dictionary<int, Texture2D>();
		private Dictionary<int, Texture2D> weaponStandS1 = new Dictionary<int, Texture2D>();
		private Dictionary<int, Texture2D> npcStand = new Dictionary<int, Texture2D>();
		private Dictionary<int, Texture2D> npcThumbnail = new Dictionary<int, Texture2D>();
		private Dictionary<int, Texture2D> npcCircle = new Dictionary<int, Texture2D>();
		private Dictionary<int, Texture2D> areaBanner = new Dictionary<int, Texture2D>();
		/// <summary>
		/// Built lazily from the matching texture dictionaries and destroyed in UnloadWeapon or
		/// UnloadNPC.
		/// </summary>
		private Dictionary<int, Sprite> weaponStandS1Sprite = new Dictionary<int, Sprite>();
		private Dictionary<int, Sprite> npcCircleSprite = new Dictionary<int, Sprite>();
		private Dictionary<string, Sprite> externalSprite = new Dictionary<string, Sprite>();
		/// <summary>
		/// Only the head coroutine of each queue is advanced, so loads in one queue run one after
		/// another while the weapon and NPC queues progress side by side.
		/// </summary>
		private Queue<IEnumerator> weaponLoad = new Queue<IEnumerator>();
		private Queue<IEnumerator> npcLoad = new Queue<IEnumerator>();

		//--------------------------------------
		// Load Asset Queue
		//--------------------------------------
		public bool IsLoadQueue
		{
			get
			{
				return 0 < weaponLoad.Count || 0 < npcLoad.Count;
			}
		}

		/// <summary>
		/// Must be called repeatedly, for example once per frame, while IsLoadQueue is true; each
		/// call moves each queue's head coroutine forward by one step.
		/// </summary>
		public void LoadAssetQueue()
		{
			// 武器
			if (0 < weaponLoad.Count)
			{
				// MoveNext returns false on the step that runs the coroutine's last code,
				// including storing the texture, so the finished coroutine is dequeued in that
				// same call.
				if (!weaponLoad.Peek().MoveNext())
				{
					weaponLoad.Dequeue();
					if (isUnloadWeapon)
					{
						// A deferred unload runs only between coroutines, so a texture being
						// loaded is not released halfway; UnloadWeapon also drops the rest of the
						// queue.
						UnloadWeapon();
					}
				}
			}
			else if (isUnloadWeapon)
			{
				UnloadWeapon();
			}

			// NPC
			if (0 < npcLoad.Count)
			{
				if (!npcLoad.Peek().MoveNext())
				{
					npcLoad.Dequeue();
					if (isUnloadNPC)
					{
						UnloadNPC();
					}
				}
			}
			else if (isUnloadNPC)
			{
				UnloadNPC();
			}
		}

		//--------------------------------------
		// Battle Area Background
		//--------------------------------------
		public IEnumerator LoadBattleAreaImage(int id)
		{
			// A matching id means the slot already holds this background.
			if (battleAreaTexture.id == id)
			{
				// すでにロード済みなら終了
				yield break;
			}

			// The old texture is released before the wait, so BattleAreaTexture returns null until
			// the new one is in place.
			battleAreaTexture.Unload();
			// The texture is pulled out of the bundle before the using block disposes the bundle
			// handle.
			using (var asset = new AssetLoad.BackgroundParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext())
				{
					yield return null;
				}
				// The id is written only after the bundle has loaded, so a coroutine stopped
				// during the wait leaves id at -1 and a later call loads again.
				battleAreaTexture.id = id;
				battleAreaTexture.texture = asset.LoadTexture("quest");
			}
		}

		public Texture2D BattleAreaTexture()
		{
			return battleAreaTexture.texture;
		}

		//--------------------------------------
		// Trespass Area Background
		//--------------------------------------
		public IEnumerator LoadTrespassAreaImage(int id)
		{
			// Follows the same steps as LoadBattleAreaImage, but fills the trespass slot.
			if (trespassAreaTexture.id == id)
			{
				// すでにロード済みなら終了
				yield break;
			}

			trespassAreaTexture.Unload();
			using (var asset = new AssetLoad.BackgroundParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext())
				{
					yield return null;
				}
				trespassAreaTexture.id = id;
				trespassAreaTexture.texture = asset.LoadTexture("quest");
			}
		}

		public Texture2D TrespassAreaTexture()
		{
			return trespassAreaTexture.texture;
		}

		//--------------------------------------
		// Ranking Area Background
		//--------------------------------------
		public IEnumerator LoadRankingAreaImage(int id)
		{
			// Follows the same steps as LoadBattleAreaImage, but fills the ranking slot.
			if (rankingAreaTexture.id == id)
			{
				// すでにロード済みなら終了
				yield break;
			}

			rankingAreaTexture.Unload();
			using (AssetLoad.BackgroundParts asset = new AssetLoad.BackgroundParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext())
				{
					yield return null;
				}
				rankingAreaTexture.id = id;
				rankingAreaTexture.texture = asset.LoadTexture("quest");
			}
		}

		public Texture2D RankingAreaTexture()
		{
			return rankingAreaTexture.texture;
		}

		//--------------------------------------
		// User Weapon Image
		//--------------------------------------
		public IEnumerator LoadUserWeapon(int id, bool isBreak)
		{
			// The cache check needs both id and file name to match: for example, id 5 cached as
			// stand_ll and then requested with isBreak true reloads as damage_ll.
			string fileName = "stand_ll";
			if (isBreak)
			{
				fileName = "damage_ll";
			}

			if (userWeaponTexture.id == id && userWeaponTexture.name == fileName)
			{
				yield break;
			}

			userWeaponTexture.Unload();
			using (AssetLoad.WeaponParts asset = new AssetLoad.WeaponParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext())
				{
					yield return null;
				}
				userWeaponTexture.id = id;
				userWeaponTexture.name = fileName;
				userWeaponTexture.texture = asset.LoadTexture(fileName);
			}
		}

		public Texture2D UserWeapon()
		{
			return userWeaponTexture.texture;
		}

		//--------------------------------------
		// User NPC Image
		//--------------------------------------
		public IEnumerator LoadUserNPC(int id)
		{
			if (userNPCTexture.id == id)
			{
				// すでにロード済みなら終了
				yield break;
			}

			userNPCTexture.Unload();
			using (var asset = new AssetLoad.PartnerParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext())
				{
					yield return null;
				}
				userNPCTexture.id = id;
				userNPCTexture.texture = asset.LoadTexture("stand");
			}
		}

		public Texture2D UserNPC()
		{
			return userNPCTexture.texture;
		}

		//--------------------------------------
		// Other Weapon Image
		//--------------------------------------
		public IEnumerator LoadOtherWeapon(int id, bool isBreak)
		{
			string fileName = "stand_ll";
			if (isBreak)
			{
				fileName = "damage_ll";
			}

			// When the opponent has the same weapon image as the user, no second copy is loaded;
			// the other slot keeps only the id and name, and OtherWeapon returns the user's
			// texture.
			if (userWeaponTexture.id == id && userWeaponTexture.name == fileName)
			{
				otherWeaponTexture.Unload();
				otherWeaponTexture.id = id;
				otherWeaponTexture.name = fileName;
				yield break;
			}

			// The texture null check is needed because the shared case above leaves a matching id
			// and name with no texture; without it, a later call would skip loading after the
			// user's weapon changed.
			if (otherWeaponTexture.id == id && otherWeaponTexture.name == fileName && otherWeaponTexture.texture != null)
			{
				// すでにロード済みなら終了
				yield break;
			}

			otherWeaponTexture.Unload();
			using (AssetLoad.WeaponParts asset = new AssetLoad.WeaponParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext())
				{
					yield return null;
				}
				otherWeaponTexture.id = id;
				otherWeaponTexture.name = fileName;
				otherWeaponTexture.texture = asset.LoadTexture(fileName);
			}
		}

		public Texture2D OtherWeapon()
		{
			// Resolves the shared case from LoadOtherWeapon by comparing the two slots instead of
			// reading the other slot's texture.
			if (userWeaponTexture.id == otherWeaponTexture.id && userWeaponTexture.name == otherWeaponTexture.name)
			{
				return userWeaponTexture.texture;
			}
			else
			{
				return otherWeaponTexture.texture;
			}
		}

		//--------------------------------------
		// Other NPC Image
		//--------------------------------------
		public IEnumerator LoadOtherNPC(int id)
		{
			// Works like the weapon sharing, but NPC images are matched on id alone because there
			// is one file name.
			if (userNPCTexture.id == id)
			{
				// すでにロード済みなら終了
				otherNPCTexture.Unload();
				otherNPCTexture.id = id;
				yield break;
			}

			if (otherNPCTexture.id == id && otherNPCTexture.texture != null)
			{
				yield break;
			}

			otherNPCTexture.Unload();
			using (var asset = new AssetLoad.PartnerParts(id))
			{
				var load = asset.LoadBundle();
				while (load.MoveNext())
				{
					yield return null;
				}
				otherNPCTexture.id = id;
				otherNPCTexture.texture = asset.LoadTexture("stand");
			}
		}

		public Texture2D OtherNPC()
		{
			// The other slot holds no texture when it shares the user's NPC, so the user's texture
			// is returned.
			if (userNPCTexture.id == otherNPCTexture.id)
			{
				return userNPCTexture.texture;
			}
			else
			{
				return otherNPCTexture.texture;
			}
		}

		//--------------------------------------
		// Weapon Image Stand
		//--------------------------------------
		public void LoadEnqueueWeaponStandLL(int id)
		{
			// Only finished loads are checked here, so the same id can be queued twice; LoadWeapon
			// checks again when the second one runs and ends it early.
			if (!weaponStandLL.ContainsKey(id))
			{
				weaponLoad.Enqueue(LoadWeapon(id, "stand_ll"));
			}
		}

		/// <summary>
		/// Returns null while the id is still queued or loading.
		/// </summary>
		public Texture2D WeaponStandLL(int id)
		{
			return weaponStandLL.ContainsKey(id) ? weaponStandLL[id] : null;
		}

		public void LoadEnqueueWeaponStandS1(int id)
		{
			if (!weaponStandS1.ContainsKey(id))
			{
				weaponLoad.Enqueue(LoadWeapon(id, "stand_s1"));
			}
		}

		public Texture2D WeaponStandS1(int id)
		{
			return weaponStandS1.ContainsKey(id) ? weaponStandS1[id] : null;
		}

		/// <summary>
		/// The sprite is created once and cached; if the texture has not loaded yet, nothing is
		/// cached and a later call tries again.
		/// </summary>
		public Sprite WeaponStandS1ToSprite(int id)
		{
			if (weaponStandS1Sprite.ContainsKey(id))
			{
				return weaponStandS1Sprite[id];
			}

			if (weaponStandS1.ContainsKey(id))
			{
				weaponStandS1Sprite[id] = weaponStandS1[id].ToSprite();
				return weaponStandS1Sprite[id];
			}

			return null;
		}

		/// <summary>
		/// The file name picks the target dictionary; any name other than stand_ll or stand_s1
		/// leaves map null and the coroutine ends at once.
		/// </summary>
		private IEnumerator LoadWeapon(int id, string fileName)
		{
			Dictionary<int, Texture2D> map = null;

			// dictionary の選択
			if ("stand_ll" == fileName)
			{
				map = weaponStandLL;
			}

			if ("stand_s1" == fileName)
			{
				map = weaponStandS1;
			}

			// This check repeats the one in LoadEnqueue because an earlier queued copy of this id
			// may have finished since this one was queued.
			if (map == null || map.ContainsKey(id))
			{
				// すでにロード済みなら終了
				yield break;
			}

			using (var asset = new AssetLoad.WeaponParts(id))
			{
				// バンドルのロード待合
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext())
				{
					yield return null;
				}

				// テクスチャのロード待合
				var texture = asset.LoadTextureAsync(fileName);
				while (texture.MoveNext())
				{
					yield return null;
				}
				map[id] = texture.Current;
			}
		}

		//--------------------------------------
		// NPC Image Stand
		//--------------------------------------
		public void LoadEnqueueNPCStand(int id)
		{
			if (!npcStand.ContainsKey(id))
			{
				npcLoad.Enqueue(LoadNPC(id, "stand"));
			}
		}

		public Texture2D NPCStand(int id)
		{
			return npcStand.ContainsKey(id) ? npcStand[id] : null;
		}

		//--------------------------------------
		// NPC Image Thumbnail
		//--------------------------------------
		public void LoadEnqueueNPCThumbnail(int id)
		{
			if (!npcThumbnail.ContainsKey(id))
			{
				npcLoad.Enqueue(LoadNPC(id, "thumbnail"));
			}
		}

		public Texture2D NPCThumbnail(int id)
		{
			return npcThumbnail.ContainsKey(id) ? npcThumbnail[id] : null;
		}

		//--------------------------------------
		// NPC Image Circle
		//--------------------------------------
		public void LoadEnqueueNPCCircle(int id)
		{
			if (!npcCircle.ContainsKey(id))
			{
				npcLoad.Enqueue(LoadNPC(id, "circle"));
			}
		}

		public Texture2D NPCCircle(int id)
		{
			return npcCircle.ContainsKey(id) ? npcCircle[id] : null;
		}

		public Sprite NPCCircleToSprite(int id)
		{
			if (npcCircleSprite.ContainsKey(id))
			{
				return npcCircleSprite[id];
			}

			if (npcCircle.ContainsKey(id))
			{
				npcCircleSprite[id] = npcCircle[id].ToSprite();
				return npcCircleSprite[id];
			}

			return null;
		}

		/// <summary>
		/// Works the same way as LoadWeapon with three file names: stand, thumbnail and circle.
		/// </summary>
		private IEnumerator LoadNPC(int id, string fileName)
		{
			Dictionary<int, Texture2D> map = null;

			// dictionary の選択
			if ("stand" == fileName)
			{
				map = npcStand;
			}

			if ("thumbnail" == fileName)
			{
				map = npcThumbnail;
			}

			if ("circle" == fileName)
			{
				map = npcCircle;
			}

			if (map == null || map.ContainsKey(id))
			{
				// すでにロード済みなら終了
				yield break;
			}

			using (var asset = new AssetLoad.PartnerParts(id))
			{
				// バンドルのロード待合
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext())
				{
					yield return null;
				}

				// テクスチャのロード待合
				var texture = asset.LoadTextureAsync(fileName);
				while (texture.MoveNext())
				{
					yield return null;
				}
				map[id] = texture.Current;
			}
		}

		//--------------------------------------
		// Area Banner
		//--------------------------------------
		public IEnumerator LoadAreaBanner(Area[] areas)
		{
			// The bundle is opened lazily: for areas [1, 2, 3] with 1 cached, it opens at area 2
			// and then serves 2 and 3; if all are cached it is never opened.
			AssetLoad.AreaParts asset = null;
			foreach (var area in areas)
			{
				if (areaBanner.ContainsKey(area.id))
				{
					// すでにロード済みならスルー
					continue;
				}

				if (asset == null)
				{
					asset = new AssetLoad.AreaParts();
					var load = asset.LoadBundle();
					while (load.MoveNext())
					{
						yield return null;
					}
				}
				// A repeated area id in the array hits the ContainsKey check above, so Add never
				// sees the same key twice.
				areaBanner.Add(area.id, asset.LoadBanner(area.id));
			}

			// Disposed by hand because the bundle exists only if at least one banner was missing.
			if (asset != null)
			{
				asset.Dispose();
			}
		}

		public Texture2D AreaBanner(int id)
		{
			return areaBanner.ContainsKey(id) ? areaBanner[id] : null;
		}

		//--------------------------------------
		// External Resources (area-battle bundle)
		//--------------------------------------
		/// <summary>
		/// Loads the item panel sprites of the "area-battle" bundle once; later calls end at once
		/// until Clear empties the cache.
		/// </summary>
		public IEnumerator LoadExternalResources()
		{
			// A non-empty cache counts as loaded; if the bundle gave no sprites, every call opens
			// it again.
			if (0 < externalSprite.Count)
			{
				// すでにロード済みなら終了
				yield break;
			}

			using (var asset = new AssetLoad.AreaBattleParts())
			{
				var load = asset.LoadBundle();
				while (load.MoveNext())
				{
					yield return null;
				}

				Sprite[] sprites = null;
				// The sprite load yields null until its array is ready; the loop yields a frame
				// only in that case and keeps the last non-null array.
				var spriteLoad = asset.LoadSprites();
				while (spriteLoad.MoveNext())
				{
					sprites = spriteLoad.Current;
					if (sprites == null)
					{
						yield return null;
					}
				}

				if (sprites != null)
				{
					foreach (var sprite in sprites)
					{
						// Sprites are keyed by name, so a later sprite with the same name replaces
						// an earlier one.
						externalSprite[sprite.name] = sprite;
					}
				}
			}
		}

		public Sprite ExternalSprite(string name)
		{
			return externalSprite.ContainsKey(name) ? externalSprite[name] : null;
		}

		//--------------------------------------
		// Clear
		//--------------------------------------
		public void Clear()
		{
			battleAreaTexture.Unload();
			rankingAreaTexture.Unload();
			userWeaponTexture.Unload();
			userNPCTexture.Unload();
			otherWeaponTexture.Unload();
			otherNPCTexture.Unload();

			foreach (var kvp in areaBanner)
			{
				AssetLoad.Unloader.Texture(kvp.Value);
			}
			areaBanner.Clear();
			externalSprite.Clear();

			// With loads pending, the unload is left to LoadAssetQueue so the running coroutine
			// does not write into a cleared dictionary partway through.
			isUnloadWeapon = true;
			if (weaponLoad.Count == 0)
			{
				UnloadWeapon();
			}

			isUnloadNPC = true;
			if (npcLoad.Count == 0)
			{
				UnloadNPC();
			}
		}

		private void UnloadWeapon()
		{
			// Sprites made by ToSprite are destroyed as objects, and textures are released through
			// the asset unloader.
			foreach (var kvp in weaponStandS1Sprite)
			{
				UnityEngine.Object.Destroy(kvp.Value);
			}

			foreach (var kvp in weaponStandLL)
			{
				AssetLoad.Unloader.Texture(kvp.Value);
			}

			foreach (var kvp in weaponStandS1)
			{
				AssetLoad.Unloader.Texture(kvp.Value);
			}

			weaponStandS1Sprite.Clear();
			weaponStandLL.Clear();
			weaponStandS1.Clear();
			// Queued coroutines that never started are discarded along with the loaded entries.
			weaponLoad.Clear();

			isUnloadWeapon = false;
		}

		private void UnloadNPC()
		{
			foreach (var kvp in npcCircleSprite)
			{
				UnityEngine.Object.Destroy(kvp.Value);
			}

			foreach (var kvp in npcStand)
			{
				AssetLoad.Unloader.Texture(kvp.Value);
			}

			foreach (var kvp in npcThumbnail)
			{
				AssetLoad.Unloader.Texture(kvp.Value);
			}

			foreach (var kvp in npcCircle)
			{
				AssetLoad.Unloader.Texture(kvp.Value);
			}

			npcCircleSprite.Clear();
			npcStand.Clear();
			npcThumbnail.Clear();
			npcLoad.Clear();
			npcCircle.Clear();

			isUnloadNPC = false;
		}
	}
}
