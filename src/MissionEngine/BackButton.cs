/*
 * Steps the mission scene one screen back on click: list sends End, confirm returns to List, and
 * party returns to Confirm.
 */
using UnityEngine;

namespace MissionEngine
{
    public class BackButton : MonoBehaviour
    {
        void OnClick()
        {
            var state = MissionEngine.MissionScene.State;
            if (state.IsList)
            {
                state.SendEvent(MissionEngine.MissionSendKey.End);
            }
            else if (state.IsConfirm)
            {
                state.SendEvent(MissionEngine.MissionSendKey.List);
            }
            else if (state.IsParty)
            {
                state.SendEvent(MissionEngine.MissionSendKey.Confirm);
            }
            // The tap-back sound plays on every click, even when none of the three states matched.
            Nordatro.AudioManager.PlaySE(Nordatro.Sound.SE.TapBack, (AudioObject.AudioEventDelegate)null);
        }
    }
}
