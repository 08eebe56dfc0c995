/*
 * On execute, returns the story to an idle state: it hides every UI part, releases cached assets,
 * clears the data, restores the earlier music and fires the finish callback. It then waits until
 * Show sets the manager active again.
 */
using Nordatro;
using Model;

namespace Story.Task
{
    public class ActionStandby : CustomAcrionTask
    {
        protected override string info { get { return "Standby"; } }

        protected override void OnExecute()
        {
            StoryManager.UI.Cover.SetActive(false);
            StoryManager.UI.Background.SetActive(false);
            StoryManager.UI.Story.SetActive(false);
            StoryManager.UI.Story.Layout.Reset();
            StoryManager.UI.Footer.SetActive(false);
            StoryManager.UI.ReceiverEnable(false);
            // This is read before Data.Clear, which zeroes RestoreBgmId.
            int backup = StoryManager.Data.RestoreBgmId;
            StoryManager.Asset.Clear();
            StoryManager.Data.Clear();
            if (0 < backup)
            {
                Nordatro.SoundController.PlayBGM(backup);
            }
            StoryManager.Instance.CallOnFinish();
        }

        protected override void OnUpdate()
        {
            if (StoryManager.IsActive)
            {
                EndAction();
            }
        }
    }
}
