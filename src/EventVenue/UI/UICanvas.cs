/*
 * Holds the parts of the event venue screen and fills them from one EventTop. The background takes
 * its material from the shared asset holder and its texture from GetLuminanceTex on that same
 * material. The logo sprite is looked up by name, then the board, main menu and sub menu are set
 * up, and last the event item is activated and restarted. Back presses go through a single
 * callback that can be replaced.
 */
using Nordatro;
using Model;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EventVenue.UI
{
    public class UICanvas : MonoBehaviour
    {
        #region member

        [SerializeField]
        private GameObject uiCamera;

        [SerializeField]
        private RawImage background;
        [SerializeField]
        private Image eventLogo;

        [SerializeField]
        private EventItem eventItem;
        [SerializeField]
        private EventBoard eventBoard;
        [SerializeField]
        private MainMenu mainMenu;
        [SerializeField]
        private SubMenu subMenu;

        private Action onBack = null;

        #endregion  member

        #region public method

        /// <summary>
        /// Turns the UI camera on or off together with the canvas, so one never stays active
        /// without the other.
        /// </summary>
        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }

        public void Setup(EventTop data)
        {
            var asset = EventVenueManager.Asset;

            background.enabled = true;
            background.material = asset.Background;
            background.texture = asset.Background.GetLuminanceTex();
            background.SetNativeSize();

            // The sprite is found in the asset holder by the event's title_image_name, and the
            // image is then resized to it.
            eventLogo.sprite = asset.FindSprite(data.title_image_name);
            eventLogo.SetNativeSize();

            eventBoard.Setup(data);
            mainMenu.Setup(data);
            subMenu.Setup(data);

            // The item is activated before Restart, so Restart runs on an active object.
            eventItem.SetActive(true);
            eventItem.Restart();
        }

        /// <summary>
        /// このスクリプト独自の戻る
        /// </summary>
        /// <param name="action"></param>
        public void SetBackAction(Action action)
        {
            // Overwrites any action set before; only the most recent one runs from OnBack.
            onBack = action;
        }

        /// <summary>
        /// バックボタン用
        /// </summary>
        public void OnBack()
        {
            // Does nothing until an action has been set, because onBack starts as null.
            onBack?.Invoke();
        }

        #endregion public method
    }
}
