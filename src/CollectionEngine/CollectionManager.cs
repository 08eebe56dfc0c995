/*
 * Holds the collection screen's owned weapons and jobs, keyed for lookup against master data, and
 * loads their list images from asset bundles. SetUserWeapon and SetUserJobs must run before the
 * getters or the image loaders, since both dictionaries start null. LoadWeaponImages and
 * LoadJobImages are coroutines that step up to ten bundle loads at once. Each load leaves one
 * texture in a cache that GetWeaponImage and GetJobImage read, and the list tiles poll those
 * getters. LoadMenuAtlas fills the two atlases the sort menus read. Clear disposes bundles still
 * loading, unloads cached textures and drops all data, so every load starts over afterwards.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Model;
using Nordatro;
using AssetLoad;

namespace CollectionEngine
{
	public class CollectionManager
	{
		Dictionary<int, UserWeapon> userWeapons;
		Dictionary<int, Model.UserJob> userJobs;

		AtlasData menuButtonAtlas;
		AtlasData menuFilterAtlas;

		/// <summary>
		/// Bundles being loaded, keyed by weapon id. An entry exists only while its LoadWeapon run
		/// is in progress, and Clear disposes any that are left.
		/// </summary>
		Dictionary<int, WeaponParts> weaponAssets = new Dictionary<int, WeaponParts>();
		/// <summary>
		/// Loaded textures by weapon id; they stay until Clear unloads them.
		/// </summary>
		Dictionary<int, Texture2D> weaponTextures = new Dictionary<int, Texture2D>();

		Dictionary<int, AssetLoad.PartnerParts> jobAssets = new Dictionary<int, AssetLoad.PartnerParts>();
		Dictionary<int, Texture2D> jobTextures = new Dictionary<int, Texture2D>();

		public Dictionary<int, UserWeapon> UserWeapons { get { return userWeapons; } }
		public Dictionary<int, UserJob> UserJobs { get { return userJobs; } }

		public AtlasData MenuButtonAtlas { get { return menuButtonAtlas; } }
		public AtlasData MenuFilterAtlas { get { return menuFilterAtlas; } }

		/// <summary>
		/// Steps the bundle load one frame at a time by driving its enumerator directly, then reads
		/// both atlases. The menus' Setup reads these atlases, so this must have finished first.
		/// </summary>
		public IEnumerator LoadMenuAtlas()
		{
			var asset = new MenuParts();
			var load = asset.LoadBundle();
			while (load.MoveNext()) yield return null;
			menuButtonAtlas = asset.GetAtlasData("ButtonAtlas");
			menuFilterAtlas = asset.GetAtlasData("JobFilterAtlas");
		}

		/// <summary>
		/// Looks up by base_id, so any master weapon sharing that base, such as an evolved form,
		/// finds the same owned entry. Returns null when the weapon is not owned.
		/// </summary>
		public UserWeapon GetUserWeapon(Model.Weapon weapon)
		{
			UserWeapon userWeapon = null;
			userWeapons.TryGetValue(weapon.base_id, out userWeapon);
			return userWeapon;
		}
		//---------------------
		//武器リストデータ作成
		public void SetUserWeapon(UserWeapon[] userWeapons)
		{
			// Keys by the master weapon's base_id and stores that master record on each entry.
			// ToDictionary throws if two owned weapons share a base_id.
			this.userWeapons = userWeapons.ToDictionary(
				uw => Nordatro.MasterData.GetWeapon(uw.weapon_id).base_id,
				uw => {
					uw.weapon = Nordatro.MasterData.GetWeapon(uw.weapon_id);
					return uw;
				}
			);
		}

		public UserJob GetUserJob(Model.Job job)
		{
			UserJob userJob = null;
			userJobs.TryGetValue(job.id, out userJob);
			return userJob;
		}

		public void SetUserJobs(UserJob[] userJobs)
		{
			// Keys by job id; ToDictionary throws on a duplicate id.
			this.userJobs = userJobs.ToDictionary(
				uj => uj.job.id,
				uj => { return uj; }
			);
		}

		public IEnumerator LoadWeaponImages()
		{
			const bool on = true;
			var loadQueue = new Queue<int>();
			// Queues weapon_id, the key GetWeaponImage is read with. Duplicates cost nothing,
			// since LoadWeapon skips ids it already knows.
			foreach (var uj in userWeapons) loadQueue.Enqueue(uj.Value.weapon_id);

			int max = 10;
			bool isLoad = on;
			var loadArray = new IEnumerator[max];
			// Each pass fills empty slots from the queue and advances each busy slot once, freeing
			// the slot when its load ends. With 25 weapons, ten load at once and the rest start as
			// slots free up.
			while (isLoad)
			{
				// Cleared each pass and set again by any slot that held a load, even one that just
				// finished. So one more pass runs after the last load ends, and the loop stops
				// after a frame with no work.
				isLoad = !on;
				for (int i = 0; i < max; i++)
				{
					if (loadArray[i] == null && 0 < loadQueue.Count) loadArray[i] = LoadWeapon(loadQueue.Dequeue());
					if (loadArray[i] != null)
					{
						if (!loadArray[i].MoveNext()) loadArray[i] = null;
						isLoad |= on;
					}
				}
				yield return null;
			}
		}

		IEnumerator LoadWeapon(int id)
		{
			// Skips ids that are already loading or loaded, so duplicate queue entries end at
			// once.
			if (weaponAssets.ContainsKey(id) || weaponTextures.ContainsKey(id)) yield break;

			var asset = new WeaponParts(id);
			// Registered before the load starts, so a concurrent run for the same id returns at
			// once and Clear can dispose the bundle midway.
			weaponAssets.Add(id, asset);

			var load = asset.LoadBundle();
			while (load.MoveNext()) yield return null;

			if (!weaponTextures.ContainsKey(id))
			{
				var texture = asset.LoadTexture("stand_s1");
				weaponTextures.Add(id, texture);
			}

			// Only the texture is kept; the bundle is disposed as soon as the texture is read.
			asset.Dispose();
			weaponAssets.Remove(id);
		}
		
		/// <summary>
		/// Returns null until the texture has loaded; tiles poll this each frame.
		/// </summary>
		public Texture2D GetWeaponImage(int weaponId)
		{
			if (weaponTextures.ContainsKey(weaponId)) return weaponTextures[weaponId];
			return null; 
		}
        //武器リスト素材-----

        //---------------------
        //ジョブリストデータ作成
		public IEnumerator LoadJobImages()
		{
			const bool on = true;
			var loadQueue = new Queue<int>();
			// Uses the same slot scheme as LoadWeaponImages, keyed by the job's texture_id rather
			// than its job id, since GetJobImage is read with texture_id.
			foreach (var uj in userJobs) loadQueue.Enqueue(uj.Value.job.texture_id);

			int max = 10;
			bool isLoad = on;
			var loadArray = new IEnumerator[max];
			while (isLoad)
			{
				isLoad = !on;
				for (int i = 0; i < max; i++)
				{
					if (loadArray[i] == null && 0 < loadQueue.Count) loadArray[i] = LoadJob(loadQueue.Dequeue());
					if (loadArray[i] != null)
					{
						if (!loadArray[i].MoveNext()) loadArray[i] = null;
						isLoad |= on;
					}
				}
				yield return null;
			}
		}

		IEnumerator LoadJob(int id)
		{
			if (jobAssets.ContainsKey(id) || jobTextures.ContainsKey(id)) yield break;

			var asset = new PartnerParts(id);
			jobAssets.Add(id, asset);

			var load = asset.LoadBundle();
			while (load.MoveNext()) yield return null;

			if (!jobTextures.ContainsKey(id))
			{
				var texture = asset.LoadTexture("stand_m");
				jobTextures.Add(id, texture);
			}

			asset.Dispose();
			jobAssets.Remove(id);
		}

		public Texture2D GetJobImage(int textureId)
		{
			if (jobTextures.ContainsKey(textureId)) return jobTextures[textureId];
			return null;
		}
        //ジョブリスト素材-----

        public void Clear()
		{
			// Bundles still mid-load are disposed here, and textures are released through Unloader
			// before the caches are emptied.
			foreach (var asset in weaponAssets) asset.Value.Dispose();
			foreach (var asset in jobAssets) asset.Value.Dispose();

			foreach (var tex in weaponTextures) Unloader.Texture(tex.Value);
			foreach (var tex in jobTextures) Unloader.Texture(tex.Value);
			weaponAssets.Clear();
			weaponTextures.Clear();
			jobAssets.Clear();
			jobTextures.Clear();

			userWeapons = null;
			userJobs = null;
			menuButtonAtlas = null;
			menuFilterAtlas = null;
		}
	}
}
