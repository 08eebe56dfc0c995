/*
 * Idle task that hides the venue UI and frees its data and assets on entry, then waits for a load
 * request. On stop, it copies any pending static event id into the state machine.
 */
using Nordatro;

namespace EventVenue.Task
{
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;

    /// <summary>
    /// 待機.
    /// </summary>
    public class ActionStandby : EventVenueActionTask
    {
        protected override string info { get { return "Standby"; } }

        protected override void OnExecute()
        {
            base.OnExecute();

            // 描画切り替え.
            EventVenueManager.UI.SetActive(false);

            // 所持している情報を破棄.
            EventVenueManager.Data.Clear();
            EventVenueManager.Asset.Clear();
        }

        protected override void OnUpdate()
        {
            // A load request shows the loading screen and ends the task.
            if (EventVenueManager.Scene.IsLoad)
            {
                SceneFront.TryShowLoading(true, true);
                EndAction();
            }
        }

        protected override void OnStop()
        {
            // 番号を反映.
            if (0 < EventVenueManager.EventId)
            {
                // The static id is reset to 0 after copying so it is applied only once.
                EventVenueManager.State.EventId = EventVenueManager.EventId;
                EventVenueManager.EventId = 0;
            }
        }
    }
}
