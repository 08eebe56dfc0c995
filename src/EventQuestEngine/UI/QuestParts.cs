/*
 * Overrides the shared quest entry's click: it stores its quest id as the selection, moves the
 * scene to Preparation and plays the tap sound.
 */
using Nordatro;
using Sound = Nordatro.Sound;

namespace EventQuestEngine.UI
{
    public class QuestParts : QuestEngine.UI.QuestParts
    {
        public override void OnClick()
        {
            EventQuestScene.Data.SelectQuestId = questId;
            EventQuestScene.State.SendEvent(Task.StateEventKey.Preparation);
            SoundController.PlaySE(Sound.SE.TapNext);
        }
    }
}
