/*
 * Prepares the unlock confirmation dialog for the selected area. OnExecute shows the loading
 * screen and starts SetupConfirm, and OnUpdate steps it per update, ending the action when done.
 * OnStop hides the loading screen. SetupConfirm loads the area's confirmation image before
 * activating and filling the EventUnlock panel.
 */
using System.Collections;
using UnityEngine;
using Model;

namespace EventQuestEngine.Task
{
    public class ActionUnlockConfirm : EventQuestActionTask
    {
        private IEnumerator setupConfirm;

        protected override string info { get { return "UnlockConfirm"; } }

        protected override void OnExecute()
        {
            Nordatro.SceneFront.TryShowLoading(true, true);
            setupConfirm = SetupConfirm();
        }

        protected override void OnUpdate()
        {
            if (setupConfirm != null && !setupConfirm.MoveNext())
            {
                setupConfirm = null;
            }

            if (setupConfirm == null)
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            Nordatro.SceneFront.TryShowLoading(false, true);
        }

        private IEnumerator SetupConfirm()
        {
            UserArea userArea = EventQuestScene.Data.SelectUserArea;
            // With no area selected, UnlockCancel is sent to the state machine and the coroutine
            // stops at once, so the dialog is never shown.
            if (userArea == null)
            {
                EventQuestScene.State.SendEvent(StateEventKey.UnlockCancel);
                yield break;
            }

            int imageId = userArea.area.texture_id;
            var load = EventQuestScene.Asset.LoadUnlockConfirm(imageId);
            while (load.MoveNext())
            {
                yield return null;
            }

            var unlock = EventQuestScene.Front.EventUnlock;
            unlock.SetActive(true);
            // The panel is activated, then set up with the area and the AreaUnlock asset once the
            // load loop has finished.
            unlock.Setup(userArea.area, EventQuestScene.Asset.AreaUnlock());
        }
    }
}
