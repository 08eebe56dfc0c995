/*
 * Main venue button for one event banner. Setup shows the banner's image and, when the banner is
 * disabled, overlays a shadow and marks the button taboo. A click follows the banner's link.
 * Before following it, the click marks the multi-quest or event-quest page to keep the current BGM
 * when the link names that scene.
 */
namespace EventVenue.UI
{
    using System;
    using HomeEngine.UI;
    using WarRoom;
    using UnityEngine;
    using UnityEngine.UI;
    using Model;
    using Nordatro;
    using EventQuestEngine;

    /// <summary>
    /// アドベンチャー、エリア用ボタン.
    /// </summary>
    public class MainButton : MonoBehaviour
    {
        [SerializeField]
        private Image image;

        [SerializeField]
        private Image shadow;

        [SerializeField]
        private Global.UI.ButtonEvent button;

        private string linkTo;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// セットアップ。
        /// </summary>
        /// <param name="banner"></param>
        public void Setup(EventBanner banner)
        {
            var asset = EventVenueManager.Asset;
            linkTo = banner.link_to;

            // ジャンルのアイコン。
            image.sprite = asset.FindSprite(banner.image_name);

            // オーバーレイ。
            button.SetTaboo(!banner.enabled);
            // The shadow sprite is assigned only when the shadow is shown.
            shadow.gameObject.SetActive(!banner.enabled);
            if (shadow.gameObject.activeSelf)
            {
                shadow.sprite = asset.FindSprite("btn_eventtop_shadow");
            }
        }

        // ボタンイベント。
        public void ClickEvent()
        {
            // 引数で呼び出すシーンに応じて、BGMの切り替えをスキップ。
            if (CheckKeepBGM(linkTo, SceneSendKey.MultiQuest.ToString()))
            {
                // The two checks are independent, so a link naming both scenes sets both flags.
                WarRoomManager.Page.keepBgm = true;
            }
            if (CheckKeepBGM(linkTo, SceneSendKey.EventQuest.ToString()))
            {
                EventQuestScene.Page.keepBgm = true;
            }

            StilBanner.LinkEvent(linkTo);
        }

        /// <summary>
        /// 引数で呼び出すシーンに応じて、BGMの切り替えをスキップ設定にするかどうかの判定。
        /// true - スキップする。false - スキップしない。
        /// </summary>
        /// <param name="linkTo"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool CheckKeepBGM(string linkTo, string key)
        {
            // Case-insensitive substring test: a link containing eventquest in any case matches
            // the EventQuest key, while a link such as home matches neither key.
            return 0 <= linkTo.IndexOf(key, StringComparison.OrdinalIgnoreCase);
        }
    }
}
