/*
 * Chat input form that can be swapped for a disabled sprite. Disable names the sprite to show and
 * hides the input, Enable hides the sprite and shows the input again, and Clear empties the typed
 * text.
 */
namespace ChatEngine
{
    using UnityEngine;

    public class MessageForm : MonoBehaviour
    {
        [SerializeField]
        private UIInput messageInput;
        [SerializeField]
        private UISprite disabledSprite;
        [SerializeField]
        private GameObject formObject;

        public string GetInputMessage()
        {
            return messageInput.value;
        }

        public void Disable(string spriteName)
        {
            disabledSprite.spriteName = spriteName;
            disabledSprite.enabled = true;
            formObject.SetActive(false);
        }

        public void Enable()
        {
            disabledSprite.enabled = false;
            formObject.SetActive(true);
        }

        public void Clear()
        {
            messageInput.value = string.Empty;
        }
    }
}
