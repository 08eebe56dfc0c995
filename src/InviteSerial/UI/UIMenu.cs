/*
 * Handles the back button, acting according to the state machine's current state.
 */
using UnityEngine;
using Nordatro;

namespace InviteSerial.UI
{
    public class UIMenu : MonoBehaviour
    {
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void OnBack()
        {
            // From Show it sends Home to the scene manager; from Confirm it resets the selected id
            // to 0, the same value Clear writes.
            if (InviteSerialManager.State.IsShow)
                SceneManager.TrySendEvent(SceneSendKey.Home);

            if (InviteSerialManager.State.IsConfirm)
                InviteSerialManager.State.InviteSerialId = 0;
        }
    }
}
