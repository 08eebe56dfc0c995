/*
 * Reusable list entry for one user area. It fills an area banner from the scene's area list,
 * refreshes a countdown every frame from the time elapsed since data load, and turns taps into
 * scene-state changes. Setup must run before Update or OnClickAction, because both rely on the
 * parts it configures and the AreaId it stores.
 */
using Nordatro;
using Sound = Nordatro.Sound;

namespace EventQuestEngine.UI
{
    using Model;
    using UnityEngine;
    using WarRoom.UI;

    /// <summary>
    /// エリア.
    /// </summary>
    public class AreaItem : MonoBehaviour, IReuseItem
    {
        [SerializeField]
        private AreaParts parts;

        [SerializeField]
        private UIScrollView scrollView;

        [SerializeField]
        private CanvasGroup canvasGroup;

        /// <summary>
        /// エリアのID.
        /// </summary>
        public int AreaId { get; private set; }

        /// <summary>
        /// エリアパーツの中心座標.
        /// </summary>
        public Vector3 CenterPosition
        {
            get { return parts.transform.position; }
        }

        /// <summary>
        /// 更新.
        /// </summary>
        /// <param name="count">アイテム番号.</param>
        public void UpdateItem(int count)
        {
            Setup(EventQuestScene.Data.UserAreas[count]);
        }

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="userArea">ユーザエリア.</param>
        public void Setup(UserArea userArea)
        {
            // Stored so a later tap can report which area was picked; AreaId keeps its old value
            // until Setup runs again.
            AreaId = userArea.area_id;
            int assetId = userArea.area.texture_id;
            Texture2D bannerTexture = EventQuestScene.Asset.AreaBanner(assetId);
            parts.SetImage(bannerTexture);

            parts.Setup(userArea);
            // The counter is primed here and again in every Update, so it shows a current value on
            // the first frame.
            parts.UpdateCounter(EventQuestScene.Data.DeltaLoadTime());
            parts.SetScrollView(scrollView);
            parts.onClick = OnClickAction;
        }

        /// <summary>
        /// 非表示の切り替え.
        /// </summary>
        /// <param name="value">真で非表示.</param>
        public void HideEnable(bool value)
        {
            // Only the alpha changes and the object stays active, so Update keeps refreshing the
            // counter while it is invisible.
            canvasGroup.alpha = value ? 0f : 1f;
        }

        private void Update()
        {
            parts.UpdateCounter(EventQuestScene.Data.DeltaLoadTime());
        }

        // ボタンアクション.
        public void OnClickAction()
        {
            // A locked area never sets State.AreaId. When it is not limited and has the medal
            // flag, it records UnlockAreaId with the tap sound; otherwise it only plays the key
            // sound.
            if (parts.isLock)
            {
                // ロックが開けられるかどうか.
                if (!parts.isLimit && parts.isMedal)
                {
                    // シーンの状態に格納して、エリア移動シーンに.
                    EventQuestScene.State.UnlockAreaId = AreaId;
                    SoundController.PlaySE(Sound.SE.TapNext);
                }
                else
                {
                    SoundController.PlaySE(Sound.SE.KeyOpen);
                }
                return;
            }

            EventQuestScene.State.AreaId = AreaId;
            SoundController.PlaySE(Sound.SE.TapNext);
        }
    }
}
