/*
 * On click, trims the form's input and, unless nothing is left, shows the confirmation popup with
 * it and plays the tap-next sound.
 */
using UnityEngine;
using Nordatro;
using Sound = Nordatro.Sound;

namespace ChatEngine
{
    public class ShowMessageConfirmAction : MonoBehaviour
    {
        [SerializeField]
        MessageForm form;

        void OnClick()
        {
            ChatScene scene = SingletonMonoBehaviour<ChatScene>.Instance;
            string message = form.GetInputMessage().Trim();

            // Because the input is trimmed first, text of only spaces also returns here with no
            // popup and no sound.
            if(message == string.Empty)
            {
                return;
            }

            scene.CurrentView.ShowConfirmPopup(message);
            AudioManager.PlaySE(Sound.SE.TapNext);
        }
    }
}
