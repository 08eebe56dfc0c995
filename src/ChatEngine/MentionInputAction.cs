/*
 * On click, opens the mention input popup in the chat scene's current view for the serialized
 * message's data.
 */
using UnityEngine;
using Model;
using Nordatro;

namespace ChatEngine
{
    public class MentionInputAction : MonoBehaviour
    {
        [SerializeField]
        Message message;

        public void OnClick()
        {
            SingletonMonoBehaviour<ChatScene>.Instance.CurrentView.ShowMentionInputPopup(message.MessageData);
        }
    }
}
