/*
 * Handles the back action. A backAction set on the area battle manager takes priority; otherwise
 * the home scene is told to open the quest menu.
 */
using HomeEngine;
using Nordatro;
using Model;
using System;

namespace AreaBattle.Task
{
    public class ActionBack : AreaBattleActionTask
    {
        /// <summary>
        /// Gets name.
        /// </summary>
        /// <value>Name.</value>
        protected override string info
        {
            get
            {
                return "Back";
            }
        }

        protected override void OnExecute()
        {
            // 戻りアクション.
            if (SingletonMonoBehaviour<AreaBattleManager>.Instance.backAction != null)
            {
                SingletonMonoBehaviour<AreaBattleManager>.Instance.backAction();
                return;
            }

            // The page type is set before the event is sent, so the home scene opens on the quest
            // menu.
            HomeScene.PageType = HomeScene.Type.QuestMenu;
            SceneManager.TrySendEvent(SceneSendKey.Home);
        }
    }
}
