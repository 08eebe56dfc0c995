/*
 * On click, sends the Ridy event to the detail state machine and plays no sound.
 */
using UnityEngine;

namespace WeaponDetailEngine
{
    public class RidyButton : MonoBehaviour
    {
        #region - Callback -

        private void OnClick()
        {
            WeaponDetail.State.SendEvent(DetailSendKey.Ridy);
        }

        #endregion
    }
}
