/*
 * On click, disables the chat scene through its singleton and plays the tap-back sound.
 */
using UnityEngine;
using Nordatro;
using Sound = Nordatro.Sound;

namespace ChatEngine
{
    public class CloseAction : MonoBehaviour
    {
        void OnClick()
        {
            SingletonMonoBehaviour<ChatScene>.Instance.SetEnable(false);
            AudioManager.PlaySE(Sound.SE.TapBack);
        }
    }
}
