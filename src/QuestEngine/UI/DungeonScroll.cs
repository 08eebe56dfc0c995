/*
 * Dungeon carousel. Setup orders user dungeons by dungeon sequence and picks the dungeon that has
 * a quest flagged is_next, or else the last selected dungeon. It reorders the list around that
 * dungeon and clones one DungeonParts per dungeon. A center callback records the centered dungeon
 * in game and scene data, moves the position indicator and swaps the header image. The arrow,
 * indicator and swipe sound on DungeonList are turned on only when there is more than one dungeon.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Model;
using Quaternion = UnityEngine.Quaternion;


namespace QuestEngine.UI
{
    public class DungeonScroll : MonoBehaviour
    {
        [SerializeField]
        private Prefab partsPrefab = null;

        [SerializeField]
        private UIScrollView scrollView = null;

        [SerializeField]
        private UIPanel panel = null;

        [SerializeField]
        private UIGrid grid = null;
        
        [SerializeField]
        private UIWrapContent wrapContent = null;
        
        [SerializeField]
        private UICenterOnChild centerOnChild = null;


        public UIScrollView ScrollView
        {
            get { return scrollView; }
        }


        public void Init()
        {
            var rt = transform as RectTransform;
            rt.localScale = Vector3.one;
            rt.sizeDelta = Vector2.zero;
            rt.anchoredPosition = Vector2.zero;

            var clip = Vector4.zero;
            clip.z = rt.rect.width;
            clip.w = rt.rect.height;
            panel.baseClipRegion = clip;
        }


        /// <summary>
        /// 中央に位置したコールバック
        /// </summary>
        private void OnCenterCallback(GameObject centeredObject)
        {
            var select = centeredObject.GetComponent<DungeonParts>();
            // The id is stored globally as well as in scene data; Setup reads
            // GameData.SelectDungeon as its fallback start next time.
            Nordatro.GameData.SelectDungeon = select.DungeonId;
            QuestScene.Data.SelectDungeonId = select.DungeonId;
            QuestScene.UI.Dungeon.ScrollPoint.ActiveNumber(select.DungeonId);

            // SelectUserDungeon is read after SelectDungeonId is set, so it reflects the newly
            // centered page. The header changes only when it is non-null.
            var userDungeon = QuestScene.Data.SelectUserDungeon;
            if (userDungeon != null)
            {
                int dungeonImage = userDungeon.dungeon.background_id;
                QuestScene.UI.Header.SetImage(dungeonImage);
            }
        }


        /// <summary>
        /// 設定
        /// </summary>
        public void Setup()
        {
            var sorted = from value in QuestScene.Data.UserDungeons.Values
                         orderby value.dungeon.sequence
                         select value;

            var sortedList = sorted.ToArray();
            // Finds the first dungeon in sequence order whose quests include one with is_next. For
            // example, if dungeons 1 to 3 have is_next only in dungeon 2, openIndex is 1.
            int openIndex = System.Array.FindIndex(sortedList, (userDungeon) =>
            {
                var userQuestDic = QuestScene.Data.DungeonUserQuests[userDungeon.dungeon_id];
                // "is_next"が最後に開いたダンジョンのクエスト
                return userQuestDic.Any(userQuest => userQuest.Value.is_next);
            });

            // When no quest has is_next, this falls back to the last selected dungeon id from
            // GameData.
            if (openIndex < 0)
            {
                // 選択しているダンジョンからソート
                int dungeonId = Nordatro.GameData.SelectDungeon;
                openIndex = System.Array.FindIndex(sortedList, (userDungeon) => userDungeon.dungeon_id == dungeonId);
            }
            
            var sortArray = ArrayManager.CenterSort(openIndex, sortedList);
            var parentTrans = grid.transform;
            for(int i = 0; i < sortArray.Length; i++)
            {
                var userDungeon = sortArray[i];
                // The header shows the first dungeon of the reordered array until a center
                // callback replaces it.
                if (i == 0)
                {
                    // 先頭ヘッダー画像設定
                    int dungeonImage = userDungeon.dungeon.background_id;
                    QuestScene.UI.Header.SetImage(dungeonImage);
                }

                // クローン
                var clone = partsPrefab.CloneAsChildren(parentTrans, CloneMode.FollowParent);
                var cloneTrans = clone.transform as RectTransform;

                // 設定
                cloneTrans.localScale = Vector3.one;
                var parts = clone.GetComponent<DungeonParts>();
                parts.Init();
                parts.Setup(userDungeon);
            }

            grid.enabled          = true;
            wrapContent.enabled   = true;
            centerOnChild.enabled = true;

            centerOnChild.onCenter = OnCenterCallback;

            // With one or zero dungeons, the arrow, indicator and swipe sound are turned off.
            if (1 < sortedList.Length)
            {
                // Indicator ids follow sequence order, not the reordered clone order.
                var dungeonIds = (from userDungeon in sortedList
                                 select userDungeon.dungeon_id).ToArray();

                QuestScene.UI.Dungeon.ScrollArrow.SetActive(true);
                QuestScene.UI.Dungeon.ScrollPoint.SetActive(true);
                QuestScene.UI.Dungeon.SwipeSound.SetEnable(true);

                QuestScene.UI.Dungeon.ScrollPoint.Setup(dungeonIds);
            }
            else
            {
                QuestScene.UI.Dungeon.ScrollArrow.SetActive(false);
                QuestScene.UI.Dungeon.ScrollPoint.SetActive(false);
                QuestScene.UI.Dungeon.SwipeSound.SetEnable(false);
            }
        }
    }
}
