/*
 * Display-only variant of the area selector that fills the same banner, area data and countdown as
 * the list entry but keeps no AreaId.
 */
using Nordatro;

namespace EventQuestEngine.UI
{
    using Model;
    using UnityEngine;
    using WarRoom.UI;

    /// <summary>
    /// エリア選択表示.
    /// </summary>
    public class AreaSelect : WarRoom.UI.AreaSelect
    {
        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="userArea">ユーザエリア.</param>
        public override void Setup(UserArea userArea)
        {
            int assetId = userArea.area.texture_id;
            Texture2D bannerTexture = EventQuestScene.Asset.AreaBanner(assetId);
            parts.SetImage(bannerTexture);

            parts.Setup(userArea);
            parts.UpdateCounter(EventQuestScene.Data.DeltaLoadTime());
            // A null scroll view and a null click handler leave the shown area with no scroll link
            // and no tap action.
            parts.SetScrollView(null);
            parts.onClick = null;
        }

        protected override void Update()
        {
            parts.UpdateCounter(EventQuestScene.Data.DeltaLoadTime());
        }
    }
}
