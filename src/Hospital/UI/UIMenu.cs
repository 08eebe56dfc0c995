/*
 * Handles the back button. From the bed list it leaves for the home scene, from the weapon list it
 * clears State.DockSequence, and in any other state it does nothing.
 */
using Nordatro;
using Mail;
using UnityEngine;
using UnityEngine.UI;

namespace Hospital.UI
{
    public class UIMenu : MonoBehaviour
    {
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void OnBack()
        {
            if (HospitalManager.State.IsBeds)
            {   //ベッド一覧なら
                SceneManager.TrySendEvent(SceneSendKey.Home);
            }
            else if (HospitalManager.State.IsWeapons)
            {   //武器一覧なら
                HospitalManager.State.DockSequence = 0;
            }
        }
    }
}
