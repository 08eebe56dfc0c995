/*
 * Result popup for a cheer: shows a title, a header sprite chosen by name and a body text, with no
 * confirm action.
 */
namespace ChatEngine
{
    using UnityEngine;

    public class CheerResultPopup : PopupWrapper
    {
        [SerializeField]
        private UILabel textLabel;
        [SerializeField]
        private UISprite headerSprite;

        public void Show(string title, string spriteName, string text)
        {
            base.Show(title);

            headerSprite.spriteName = spriteName;
            textLabel.text = text;
        }
    }
}
