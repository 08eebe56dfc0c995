/*
 * Cancels the repair confirmation: plays the back sound and hides both the lost-weapon confirm and
 * the normal confirm on the shared RepairMaker.
 */
using Nordatro;
using UnityEngine;

namespace RepairEngine
{
    public class ConfirmCancelButton : MonoBehaviour
    {
        private void OnClick()
        {
            SoundController.PlaySE(Nordatro.Sound.SE.TapBack, null, null);

            SingletonMonoBehaviour<RepairMaker>.Instance.LostConfirmEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.ConfirmEnable(false);
        }
    }
}
