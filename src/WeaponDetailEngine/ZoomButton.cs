/*
 * On click, sends the Zoom event to the detail state machine and plays the tap-next sound.
 */
using UnityEngine;

namespace WeaponDetailEngine
{
    public class ZoomButton : MonoBehaviour
    {
        #region - Callback -

        private void OnClick()
        {
            WeaponDetail.State.SendEvent(DetailSendKey.Zoom);
            Nordatro.AudioManager.PlaySE(Nordatro.Sound.SE.TapNext, null);
        }

        #endregion
    }
}
