/*
 * Tab button of the chat screen: a click switches the chat scene to this tab's type, and SetActive
 * toggles the tab's highlight sprite.
 */
namespace ChatEngine
{
    using UnityEngine;

    public class Tab : MonoBehaviour
    {
        /// <summary>
        /// Keys for ChatScene's view map; each value needs a view registered in Setup.
        /// </summary>
        public enum Type
        {
            Megaphone,
            Chat,
            Pray,
            Action,
            News
        }

        [SerializeField]
        private UISprite activeSprite;
        [SerializeField]
        private Type type;

        void OnClick()
        {
            Nordatro.SingletonMonoBehaviour<ChatScene>.Instance.SwitchTab(type);
        }

        public void SetActive(bool value)
        {
            activeSprite.enabled = value;
        }
    }
}
