/*
 * Loads and holds the sprites the mini mission screen needs: a shared atlas, one content sprite
 * per distinct reward, and a single larger sprite for the result view. Each load is a coroutine
 * that the caller steps to completion, and the reward getters return null when no matching entry
 * is held. Clear releases everything so the next visit loads again.
 */
namespace MiniMission {
	using AssetLoad;
	using Asset;
	using Model;
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using Nordatro;

	public class MiniMissionAsset {
		private AssetLoad.ContentSprite result;
		private List<AssetLoad.ContentSprite> rewards = new List<AssetLoad.ContentSprite>();

		public Sprite[] sprites;

		public IEnumerator LoadAtlasParts() {
			// An atlas that is already loaded is reused, so this returns at once.
			if (sprites != null) {
				yield break;
			}
			// The bundle wrapper is disposed when the using block ends, after the sprites have
			// been taken from it.
			using (var asset = new MiniMissionParts()) {
				var loadBundle = asset.LoadBundle();
				while (loadBundle.MoveNext()) {
					yield return null;
				}
				var loadAtlas = asset.LoadSubAssetAsync<Sprite>("MiniMissionAtlas");
				while (loadAtlas.MoveNext()) {
					yield return null;
				}
				sprites = loadAtlas.Current;
			}
		}

		public IEnumerator LoadReward(MiniMission_Reward reward) {
			// Rewards are keyed by content type plus texture id, so missions with the same reward
			// share one load.
			if (rewards.AnyData(c => c.type == reward.content_type && c.id == reward.content_texture_id)) {
				yield break;
			}
			var asset = new AssetLoad.ContentSprite(reward.content_type, reward.content_texture_id);
			// The entry is added before it finishes loading, so a later call for the same reward
			// returns at once even while this one is still running.
			rewards.Add(asset);
			while (asset.MoveNext()) {
				yield return null;
			}
		}

		public Sprite GetReward(MiniMission_Reward reward) {
			var content = rewards.FindData(c => c.type == reward.content_type && c.id == reward.content_texture_id);
			return content == null ? null : content.Sprite;
		}

		public IEnumerator LoadResultReward(MiniMission_Reward reward) {
			// Only one result reward is kept at a time; the previous one is unloaded first.
			UnloadResultReward();
			result = new AssetLoad.ContentSprite(reward.content_type, reward.content_texture_id);
			result.WeaponParts = Asset.WeaponLoader.Type.StandLL;
			result.PartnerParts = Asset.JobLoader.Type.Stand;
			while (result.MoveNextAsync()) {
				yield return null;
			}
		}

		public void UnloadResultReward() {
			if (result != null) {
				result.Unload();
				result = null;
			}
		}

		public Sprite GetResultReward(MiniMission_Reward reward) {
			return result == null ? null : result.Sprite;
		}

		public Sprite GetTypeIcon(string type) {
			switch (type) {
				case "Limited":
					return FindSprite("icon_minimission_limited");
				case "Daily":
					return FindSprite("icon_minimission_daily");
				case "Weekly":
					return FindSprite("icon_minimission_weekly");
				case "Monthly":
					return FindSprite("icon_minimission_montyly");
			}
			// Types not listed above fall back to a name built from the lower-cased type, so
			// "Special" looks up icon_minimission_special.
			return FindSprite("icon_minimission_" + type.ToLower());
		}

		public Sprite GetCategoryIcon(string category) {
			// For example, a category of "Event" looks up minimission_label_event.
			var icon = FindSprite("minimission_label_" + category.ToLower());
			return icon;
		}

		public Sprite FindSprite(string name) {
			return sprites.FindData(sprite => sprite.name == name);
		}

		public void Clear() {
			Unloader.Sprites(sprites);
			sprites = null;
			foreach (var reward in rewards) {
				reward.Unload();
			}
			rewards.Clear();
			UnloadResultReward();
		}
	}
}
