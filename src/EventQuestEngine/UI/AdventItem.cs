/*
 * Reusable list entry that shows one scheduled advent event as a banner. It looks up the schedule
 * by row index and the banner texture by its id, then hands both to the parts component.
 */
using Nordatro;

namespace EventQuestEngine.UI
{
    using Model;
    using UnityEngine;
    using WarRoom.UI;

    /// <summary>
    /// べんり屋イベントアイテム.
    /// </summary>
    public class AdventItem : MonoBehaviour, IReuseItem
    {
        [SerializeField]
        private AdventParts parts;

        /// <summary>
        /// 更新.
        /// </summary>
        /// <param name="count">アイテム番号.</param>
        public void UpdateItem(int count)
        {
            // The index comes from the reusing list and must lie within the scene's advent array.
            Setup(EventQuestScene.Data.Advents[count]);
        }

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="schedule">イベントスケジュール.</param>
        public void Setup(AdventSchedule schedule)
        {
            int assetId = schedule.banner_texture_id;
            Texture2D bannerTexture = EventQuestScene.Asset.AdventBanner(assetId);
            parts.Setup(schedule, bannerTexture);
        }
    }
}
