/*
 * On click, sends the Profile event to the shared detail state machine and plays the tap-next
 * sound.
 */
using UnityEngine;

namespace WeaponDetailEngine
{
    public class ProfileButton : MonoBehaviour
    {
        #region - Callback -

        private void OnClick()
        {
            WeaponDetail.State.SendEvent(DetailSendKey.Profile);
            Nordatro.AudioManager.PlaySE(Nordatro.Sound.SE.TapNext, null);
        }

        #endregion
    }
}
