/*
 * Registration confirm for the title password screen; it feeds the user's choice into the
 * PasswordFSM blackboard.
 */
using UnityEngine;
using PlayerStatus.UI;

namespace TitleEngine.UI
{
    public class PasswordConfirm : RegisterConfirm
    {
        public override void OnSelect(bool value)
        {
            if (value)
            {
                TitleScene.Front.Password.State.Register = true;
                Nordatro.SceneFront.TryShowLoading(true, true);
            }
            else
            {
                // Declining calls SetActive(true) and does not set the register flag.
                SetActive(true);
            }
        }

        public void OnBack()
        {
            TitleScene.Front.Password.State.Enable = false;
            Close();
        }
    }
}
