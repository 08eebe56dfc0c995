/*
 * Handles a click on a quest entry. It stores this entry's quest id as the selected quest before
 * sending the Ready event, so whatever responds to the event can read it, and then plays the tap
 * sound.
 */
using Nordatro;
using Sound = Nordatro.Sound;
using Model;
using UnityEngine;

namespace MultiQuestEngine
{
    /// <summary>
    /// クエストパーツ.
    /// </summary>
    public class QuestParts : QuestEngine.UI.QuestParts
    {
        /// <summary>
        /// クリック時に呼ばれるメソッド.
        /// SendEventメソッドを呼ぶように各自実装.
        /// </summary>
        public override void OnClick()
        {
            MultiQuestSceneManager.Data.SelectQuestId = this.questId;

            MultiQuestSceneManager.State.SendEvent(MultiQuestSceneManager.SceneSendKey.Ready);

            SoundController.PlaySE(Sound.SE.TapNext);
        }
    }
}
