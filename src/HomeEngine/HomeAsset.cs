/*
 * Holds the home screen's loaded textures, sprites, materials, banner images and effect, and keeps
 * each one until it is replaced or released. The Load methods are coroutines that step an asset
 * bundle load one frame at a time and then take the asset from it. The texture loaders skip the
 * work when the same id is already held, and otherwise release the old texture before loading the
 * new one. Banner URLs are cached and queued here, and ActionConcurrent drains the queue. Unload
 * releases everything and resets the remembered ids, so the next load starts fresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AssetLoad;

namespace HomeEngine
{
/// <summary>
/// ホーム画面アセット管理クラス
/// </summary>
public class HomeAsset
{
		/// <summary> 勇者テクスチャ.</summary>
		public Texture2D GirlTexture { get; private set; }

		/// <summary> 冒険者テクスチャ.</summary>
		public Texture2D ChampionTexture { get; private set; }

		/// <summary> ホームデコレーション差分画像テクスチャ.</summary>
		public Texture2D DecorationTexture { get; private set; }

		/// <summary> ホーム背景差分輝度テクスチャ.</summary>
		public Texture2D BonusLuminance   {
			// This value is worked out from bonusParts rather than stored. It returns the texture
			// behind whichever sprite the dictionary yields first. It is null before
			// LoadSpecialBonus has filled the parts and after they are cleared.
			get { var head = bonusParts.Values.FirstOrDefault(); return head != null ? head.texture : null; }
		}

		/// <summary> ホーム背景差分色テクスチャ.</summary>
		public Texture2D BonusChrominance { get; private set; }

		/// <summary> ログインボーナスシート.</summary>
		public Material DailyBonusSheet { get; private set; }

		/// <summary> バナー画像ロードキュー.</summary>
		public Queue<BannerImage> LoadBannerQueue { get { return loadBannerQueue; } }

		/// <summary>
		/// LoadSpecialBonus and LoadDailyBonusEffect both write these two fields, so whichever ran
		/// last owns them, and either unload coroutine closes that one animation.
		/// </summary>
		EffectAnimation bonusEffectAnim;
		GameObject bonusEffectObj;

		/// <summary>
		/// Sprites are keyed by sprite name and banners by URL. bannerCache keeps every banner ever
		/// enqueued until Unload, which is what stops LoadBannerEnqueue from queuing a URL twice.
		/// </summary>
		Dictionary<string, Sprite>      bonusParts   = new Dictionary<string, Sprite>();
		Dictionary<string, BannerImage> bannerCache  = new Dictionary<string, BannerImage>();
		Queue<BannerImage>              loadBannerQueue = new Queue<BannerImage>();
		/// <summary>
		/// Ids of the textures now held, compared on the next load to skip reloading; Unload and
		/// UnloadDecorationTexture reset them to 0.
		/// </summary>
		int loadWeaponId;
		int loadJobId;
		int loadDecorationId;

		/// <summary>
		/// 勇者テクスチャロード
		/// </summary>
		///
		public IEnumerator LoadGirl(int weaponId, bool isBreak)
		{
				// The pose name is part of the cache key. If weapon 10 is held as stand_ll and
				// isBreak becomes true, the name no longer contains damage_ll, so the texture is
				// released and reloaded.
				string loadName = isBreak ? "damage_ll" : "stand_ll";
				if (GirlTexture != null)
				{
						if (loadWeaponId == weaponId && GirlTexture.name.Contains(loadName))
						{
								yield break;
						}
						else 	{
								Unloader.Texture(GirlTexture);
						}
				}
				loadWeaponId = weaponId;

				using (var asset = new WeaponParts(weaponId))
				{
						// The bundle load is stepped by hand, yielding null each frame until
						// MoveNext returns false. The texture is taken before the using block
						// disposes the asset.
						var load = asset.LoadBundle();
						while (load.MoveNext())
						{
								yield return null;
						}
						GirlTexture = asset.LoadReadableTexture(loadName, false);
				}
		}

		/// <summary>
		/// 冒険者テクスチャロード
		/// </summary>
		///
		public IEnumerator LoadChampionJob(int id)
		{
				if (ChampionTexture != null)
				{
						// Only the id is compared here, unlike LoadGirl, which also checks the
						// pose name.
						if (loadJobId == id)
						{
								yield break;
						}
						else
						{
								Unloader.Texture(ChampionTexture);
						}
				}
				loadJobId = id;

				using (var asset = new PartnerParts(id))
				{
						var load = asset.LoadBundle();
						while (load.MoveNext())
						{
								yield return null;
						}
						ChampionTexture = asset.LoadTexture("stand");
				}
		}

		/// <summary>
		/// ホームデコレーション差分画像テクスチャロード
		/// </summary>
		///
		public IEnumerator LoadDecoration(int id)
		{
				if (DecorationTexture != null)
				{
						if (loadDecorationId == id)
						{
								yield break;
						}
						else
						{
								Unloader.Texture(DecorationTexture);
						}
				}
				loadDecorationId = id;

				using (var asset = new HomeDecorationParts(id))
				{
						var load = asset.LoadBundle();
						while (load.MoveNext())
						{
								yield return null;
						}
						DecorationTexture = asset.LoadDecorationImage();
				}
		}

		/// <summary>
		/// ホームデコレーション差分画像テクスチャアンロード
		/// </summary>
		///
		public void UnloadDecorationTexture()
		{
				Unloader.Texture(DecorationTexture);
				DecorationTexture = null;
				loadDecorationId = 0;
		}

		/// <summary>
		/// バナー画像ロードキュー追加
		/// </summary>
		///
		/// <param name="url">Url.</param>
		public void LoadBannerEnqueue(string url)
		{
				// Null or empty URLs and URLs already in bannerCache are ignored, so each URL is
				// loaded at most once until Unload clears the cache.
				if (string.IsNullOrEmpty(url) || bannerCache.ContainsKey(url))
				{
						return;
				}

				var banner = new BannerImage(url);
				bannerCache.Add(url, banner);
				loadBannerQueue.Enqueue(banner);
		}

		/// <summary>
		/// バナー画像取得
		/// </summary>
		///
		/// <param name="url">Url.</param>
		/// <returns>The banner image.</returns>
		public BannerImage GetBannerImage(string url)
		{
				// Returns null for a URL that was never enqueued. A returned image may not have
				// finished loading, since it is cached before ActionConcurrent starts its load.
				return bannerCache.ContainsKey(url) ? bannerCache[url] : null;
		}

		/// <summary>
		/// ホーム背景差分ロード
		/// </summary>
		///
		public IEnumerator LoadSpecialBonus()
		{
				using (var asset = new SpecialBonusParts())
				{
						var load = asset.LoadBundle();
						while (load.MoveNext())
						{
								yield return null;
						}
						foreach (var sprite in asset.LoadSprites())
						{
								// Indexing by name means a later sprite with the same name
								// replaces an earlier one.
								bonusParts[sprite.name] = sprite;
						}
						BonusChrominance = asset.LoadChrominance();
				}
				bonusEffectAnim = new EffectAnimation(28);
				var effectLoad = bonusEffectAnim.LoadBundle();
				while (effectLoad.MoveNext())
				{
						yield return null;
				}
				bonusEffectObj = bonusEffectAnim.LoadObject("effect_m");
		}

		/// <summary>
		/// ホーム背景差分ロードテクスチャ取得
		/// </summary>
		///
		/// <returns>The parts.</returns>
		/// <param name="name">Name.</param>
		public Sprite BonusParts(string name)
		{
				return bonusParts.ContainsKey(name) ? bonusParts[name] : null;
		}

		/// <summary>
		/// ホーム背景差分ロードエフェクト取得
		/// </summary>
		///
		/// <returns>The effect.</returns>
		public GameObject BonusEffect()
		{
				return bonusEffectObj;
		}

		/// <summary>
		/// ホーム背景差分読込済み画像アンロード
		/// </summary>
		///
		public IEnumerator UnloadSpecialBonus()
		{
				Unloader.Texture(BonusChrominance);
				// This runs before bonusParts.Clear because BonusLuminance is read from the first
				// sprite, and after the clear it would return null.
				Unloader.Texture(BonusLuminance);

				BonusChrominance = null;
				foreach (var parts in bonusParts)
				{
						Resources.UnloadAsset(parts.Value);
				}
				bonusParts.Clear();
				bonusEffectObj = null;
				if (bonusEffectAnim != null)
				{
						var close = false;
						// The coroutine waits until Close calls back, so a caller that steps it to
						// the end knows the effect is closed.
						bonusEffectAnim.Close(() =>	{ close = true; });
						while (!close)
						{
								yield return null;
						}
				}
		}

		/// <summary>
		/// ログインボーナスシートロード
		/// </summary>
		///
		/// <param name="sheetId">Login bonus campaign sheet id.</param>
		public IEnumerator LoadDailyBonus(int sheetId)
		{
				// The sheet of the previous campaign is released first, so one sheet is held at a
				// time.
				UnloadDailyBonus();
				using (var asset = new AssetLoad.DailyBonusSheet(sheetId))
				{
						var load = asset.LoadBundle();
						while (load.MoveNext())
						{
								yield return null;
						}
						var sheet = asset.LoadSheet();
						while (sheet.MoveNext())
						{
								yield return null;
						}
						// The material is the last value yielded by LoadSheet, read once its
						// enumerator has finished.
						DailyBonusSheet = sheet.Current;
				}
		}

		/// <summary>
		/// ログインボーナスシートアンロード
		/// </summary>
		///
		public void UnloadDailyBonus()
		{
				Unloader.Material(DailyBonusSheet);
				DailyBonusSheet = null;
		}

		/// <summary>
		/// ログインボーナスエフェクトロード
		/// </summary>
		///
		public IEnumerator LoadDailyBonusEffect()
		{
				// The same effect as the special bonus; BonusGet takes it through BonusEffect.
				bonusEffectAnim = new EffectAnimation(28);
				var effectLoad = bonusEffectAnim.LoadBundle();
				while (effectLoad.MoveNext())
				{
						yield return null;
				}
				bonusEffectObj = bonusEffectAnim.LoadObject("effect_m");
		}

		/// <summary>
		/// ログインボーナスエフェクトアンロード
		/// </summary>
		///
		public IEnumerator UnloadDailyBonusEffect()
		{
				bonusEffectObj = null;
				if (bonusEffectAnim != null)
				{
						var close = false;
						bonusEffectAnim.Close(() =>	{ close = true; });
						while (!close)
						{
								yield return null;
						}
				}
		}

		/// <summary>
		/// アンロード
		/// </summary>
		///
		public void Unload()
		{
				// Releases synchronously. The stored ids are reset to 0 so that later Load calls
				// reload instead of matching an id whose texture is gone.
				Unloader.Texture(GirlTexture);
				Unloader.Texture(ChampionTexture);
				Unloader.Texture(DecorationTexture);
				Unloader.Texture(BonusChrominance);
				Unloader.Material(DailyBonusSheet);
				Unloader.Texture(BonusLuminance);

				GirlTexture = null;
				ChampionTexture = null;
				DecorationTexture = null;
				BonusChrominance = null;
				DailyBonusSheet = null;

				loadWeaponId = 0;
				loadJobId = 0;
				loadDecorationId = 0;

				foreach (var cache in bannerCache)
				{
						cache.Value.Destroy();
				}
				foreach (var parts in bonusParts)
				{
						Resources.UnloadAsset(parts.Value);
				}
				bannerCache.Clear();
				loadBannerQueue.Clear();
				bonusParts.Clear();
				bonusEffectObj = null;
				if (bonusEffectAnim != null)
				{
						bonusEffectAnim.Close(null);
				}
		}
}
}
