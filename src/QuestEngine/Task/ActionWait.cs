/*
 * Quest-scene action that hides and empties the quest UI panels and discards scene data and assets
 * when it starts. Each update then checks the scene's IsLoad flag, and once it is set, sends
 * either an AreaList or a DungeonList event to the state graph. When it stops, it copies the
 * globally selected area back into the scene data.
 */
using System;
using UnityEngine;


namespace QuestEngine.Task
{
    /// <summary>
    /// 終了待ちアクション
    /// </summary>
    public class ActionWait : QuestActionTask
    {
        protected override string info
        {
            get { return "Wait"; }
        }
        
        
        /// <summary>
        /// 実行
        /// </summary>
        protected override void OnExecute()
        {
            // Panels that hold generated content (Area, Dungeon, Preparation) are cleared before
            // they are hidden; the others are only hidden.
            QuestScene.UI.TopicPath.SetActive(false);
            QuestScene.UI.WorldMap.SetActive(false);
            QuestScene.UI.Header.SetActive(false);
            QuestScene.UI.Area.Clear();
            QuestScene.UI.Area.SetActive(false);
            QuestScene.UI.Dungeon.Clear();
            QuestScene.UI.Dungeon.SetActive(false);
            QuestScene.UI.Preparation.Clear();
            QuestScene.UI.Preparation.SetActive(false);
            QuestScene.UI.Receiver.SetActive(false);

            // データの破棄
            QuestScene.Data.Clear();
            QuestScene.Asset.Clear();
        }


        /// <summary>
        /// 更新
        /// </summary>
        protected override void OnUpdate()
        {
            // No event is sent while IsLoad is false; the check repeats on every update.
            if (Nordatro.SingletonMonoBehaviour<QuestScene>.Instance.IsLoad)
            {
                // A new-area flag or a page type of Area routes to the area list; any other page
                // type goes to the dungeon list.
                if (Nordatro.GameData.NewArea
                 || (QuestScene.PageType == QuestScene.Type.Area))
                {
                    SendEvent(StateEventKey.AreaList);
                }
                else
                {
                    SendEvent(StateEventKey.DungeonList);
                }

                // Page type is set to Dungeon after each send, so a later pass takes the dungeon
                // branch unless NewArea is set.
                QuestScene.PageType = QuestScene.Type.Dungeon;
            }
        }


        /// <summary>
        /// 終了
        /// </summary>
        protected override void OnStop()
        {
            // Data.Clear ran in OnExecute, so the selected area has to be restored from GameData
            // here.
            QuestScene.Data.SelectAreaId = Nordatro.GameData.SelectArea;
        }
    }
}
