/*
 * Result dialog whose back action clears the password screen's enable flag before closing.
 */
using UnityEngine;
using PlayerStatus.UI;

namespace TitleEngine.UI
{
    public class PasswordResult : RegisterResult
    {
        public void OnBack()
        {
            TitleScene.Front.Password.State.Enable = false;
            Close();
        }
    }
}
