/*
 * Unlocks the selected event area through the server. OnExecute shows the loading screen and
 * starts Open, and OnUpdate steps it each update, ending the action once it completes. Open sends
 * the area id, waits for the reply and stores the returned medal amount on the user manager.
 */
using System.Collections;
using UnityEngine;
using Model;

namespace EventQuestEngine.Task
{
    public class ActionUnlock : EventQuestActionTask
    {
        private IEnumerator open;

        protected override string info { get { return "Unlock"; } }

        protected override void OnExecute()
        {
            Nordatro.SceneFront.TryShowLoading(true, true);
            open = Open();
        }

        protected override void OnUpdate()
        {
            if (open != null && !open.MoveNext())
            {
                open = null;
            }

            if (open == null)
            {
                EndAction();
            }
        }

        private IEnumerator Open()
        {
            int areaId = EventQuestScene.Data.SelectAreaId;
            // isApi is cleared inside the callback, so the wait ends when the reply arrives
            // whatever result holds.
            bool isApi = true;
            OpenEventAreaResult result = null;
            ApiCall.OpenEventArea(areaId, (call) => { result = call; isApi = false; });

            while (isApi)
            {
                yield return null;
            }

            Menu.UserManager.medal = result.medal_amount;
        }
    }
}
