/*
 * On click, sends the Spec event to the detail state machine and plays the tap-next sound.
 */
using UnityEngine;

namespace WeaponDetailEngine
{
    public class SpecButton : MonoBehaviour
    {
        #region - Callback -

        private void OnClick()
        {
            WeaponDetail.State.SendEvent(DetailSendKey.Spec);
            Nordatro.AudioManager.PlaySE(Nordatro.Sound.SE.TapNext, null);
        }

        #endregion
    }
}
