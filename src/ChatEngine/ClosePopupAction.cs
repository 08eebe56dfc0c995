/*
 * On click, hides the serialized popup and then plays the tap-back sound.
 */
using UnityEngine;
using Model;
using Nordatro;
using Sound = Nordatro.Sound;

namespace ChatEngine
{
    public class ClosePopupAction : MonoBehaviour
    {
        [SerializeField]
        Popup popup;

        void OnClick()
        {
            popup.Hide();
            AudioManager.PlaySE(Sound.SE.TapBack);
        }
    }
}
