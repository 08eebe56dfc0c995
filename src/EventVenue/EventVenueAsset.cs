/*
 * Holds the assets the event venue screen draws from: a shared atlas from the venue bundle, a
 * background material and sprites from the current event's bundle, and an optional next-reward
 * icon. LoadVenueAsset and LoadEventAsset are enumerators that the caller steps each frame until
 * they finish. FindSprite then resolves names against the event sprites before the atlas. Clear
 * unloads everything and nulls the references so the next event loads into empty state.
 */
using Nordatro;

namespace EventVenue
{
    using AssetLoad;
    using Model;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Material = UnityEngine.Material;

    /// <summary>
    /// イベント会場シーンで使用するアセットを保持.
    /// </summary>
    public class EventVenueAsset
    {
        /// <summary>
        /// 背景素材.
        /// </summary>
        public Material Background { get; private set; }

        /// <summary>
        /// 報酬アイコン.
        /// </summary>
        public Sprite Reward
        {
            // Only usable after LoadEventAsset has run for an event in its reward stage; otherwise
            // nextReward is null.
            get { return nextReward.Sprite; }
        }

        /// <summary>
        /// Sprites found by name in the event bundle; they are only appended here and only emptied
        /// by Clear.
        /// </summary>
        private List<Sprite> eventSprites = new List<Sprite>();
        private ContentSprite nextReward;

        private Sprite[] venueAtlas;

        /// <summary>
        /// イベント会場Atlasの読み込み.
        /// </summary>
        /// <returns>処理.</returns>
        public IEnumerator LoadVenueAsset()
        {
            // The using block disposes the bundle wrapper once the atlas sprites have been taken
            // from it.
            using (var asset = new EventVenueParts())
            {
                var loadBundle = asset.LoadBundle();
                while (loadBundle.MoveNext())
                {
                    yield return null;
                }

                var loadAtlas = asset.LoadSubAssetAsync<Sprite>("EventVenueAtlas");
                while (loadAtlas.MoveNext())
                {
                    yield return null;
                }
                // Current holds the result only after MoveNext has returned false.
                venueAtlas = loadAtlas.Current;
            }
        }

        /// <summary>
        /// 現在のイベントのアセットを読み込み.
        /// </summary>
        /// <returns>処理.</returns>
        public IEnumerator LoadEventAsset(EventTop data)
        {
            using (var asset = new EventParts(data.asset_id))
            {
                var loadBundle = asset.LoadBundle();
                while (loadBundle.MoveNext())
                {
                    yield return null;
                }

                // Each load is stepped to completion here, yielding once per step so the caller's
                // frame loop keeps advancing.
                var loadBg = asset.LoadYCgACoAsync(data.background_image_name);
                while (loadBg.MoveNext())
                {
                    yield return null;
                }
                Background = loadBg.Current;

                var names = new List<string>();
                names.Add(data.title_image_name);

                // The leaflet image is looked up only when the event is in its rule stage.
                if (data.IsRuleFlame())
                {
                    names.Add(data.leaflet_image_name);
                }

                foreach (var banner in data.event_banners)
                {
                    names.Add(banner.image_name);
                }

                // Names with no matching sprite are skipped, so eventSprites can end up shorter
                // than the name list.
                foreach (var name in names)
                {
                    var subAsset = asset.FindSubAsset<Sprite>(name);
                    if (subAsset != null)
                    {
                        eventSprites.Add(subAsset);
                    }
                }
            }

            // 報酬ステージなら読み込み.
            if (data.IsRewardFlame())
            {
                // The reward icon is built from the reward's content type and texture id, after
                // the event bundle's using block has closed.
                nextReward = new ContentSprite(data.next_reward.content_type, data.next_reward.texture_id);

                var load = nextReward.Load(false);
                while (load.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// スプライトから探す.
        /// </summary>
        /// <param name="name">スプライト名.</param>
        /// <returns>取得スプライト.</returns>
        public Sprite FindSprite(string name)
        {
            // Event sprites are searched first, so a same-named atlas sprite is returned only when
            // the event has none.
            var result = eventSprites.FindData(sp => sp.name == name);
            return result ?? venueAtlas.FindData(sp => sp.name == name);
        }

        /// <summary>
        /// アセット破棄.
        /// </summary>
        public void Clear()
        {
            // Each asset is unloaded and its reference nulled, so Reward and FindSprite need a
            // fresh load afterwards.
            Unloader.Material(Background);
            Background = null;

            Unloader.Sprites(venueAtlas);
            venueAtlas = null;

            foreach (var sprite in eventSprites)
            {
                Unloader.Sprite(sprite);
            }
            eventSprites.Clear();

            // 所持しているファイル破棄.
            if (nextReward != null)
            {
                nextReward.Unload();
                nextReward = null;
            }
        }
    }
}
