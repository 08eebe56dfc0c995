/*
 * Click handler that opens the cheer confirmation popup in the chat scene's current view for the
 * serialized message's data, then plays the tap-next sound.
 */
using UnityEngine;
using Model;
using Nordatro;
using Sound = Nordatro.Sound;

namespace ChatEngine
{
    public class CheerConfirmAction : MonoBehaviour
    {
        [SerializeField]
        Message message;

        public void OnClick()
        {
            SingletonMonoBehaviour<ChatScene>.Instance.CurrentView.ShowCheerConfirmPopup(message.MessageData);
            AudioManager.PlaySE(Sound.SE.TapNext);
        }
    }
}
