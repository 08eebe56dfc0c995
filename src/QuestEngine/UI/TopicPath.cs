/*
 * A breadcrumb header with a back button. BackAction maps the current quest state to its back
 * step. From the dungeon list it returns to the home scene's quest select page, except during the
 * tutorial. From the area list it goes to the dungeon list only while the dungeon UI reports
 * IsScroll. From preparation it goes to the dungeon list.
 */
namespace QuestEngine.UI
{
    using Task;
    using Global.UI;
    using UnityEngine;
    using UnityEngine.UI;
    using Nordatro;
    using HomeEngine;

    public class TopicPath : MonoBehaviour
    {
        [SerializeField]
        private GameObject backButton;
        [SerializeField]
        private Image image;
        [SerializeField]
        private Text path;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            // The back button is shown and hidden together with the header.
            backButton.SetActive(value);
        }

        public void SetText(string text)
        {
            path.text = text;
        }

        public void BackAction()
        {
            QuestState state = QuestScene.State;

            if (state.IsDungeonList)
            {
                // チュートリアルではダンジョンシーン遷移を制限する
                if (!GameData.IsTutee)
                {
                    // The home page type is set before the scene change is requested.
                    HomeScene.PageType = HomeScene.Type.QuestSelect;
                    SceneManager.TrySendEvent(SceneSendKey.Home);
                }
            }

            if (state.IsAreaList)
            {
                if (QuestScene.UI.Dungeon.IsScroll)
                {
                    state.SendEvent(StateEventKey.DungeonList);
                }
            }

            if (state.IsPreparation)
            {
                state.SendEvent(StateEventKey.DungeonList);
            }

        }
    }
}
