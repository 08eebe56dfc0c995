/*
 * Shows the deck view in one of two modes. Load fetches the deck data through the API, stores it,
 * marks the scene ready, waits until the scene is enabled, then shows the menu and the party. That
 * coroutine is stepped once per OnUpdate, and the task ends when it finishes. Show skips loading,
 * clears the slot selection, hides both lists and refreshes the party after an edit.
 */
using Nordatro;
using Model;
using System.Collections;

namespace Formation.Task
{
    /// <summary>
    /// ビューのリセットと設定
    /// </summary>
    public class ActionDeck : FormationActionTask
    {
        public enum Type
        {
            Load,   // 読み込みと設定
            Show    // 設定のみ（編成を変更して戻ってきた時用
        }

        /// <summary>
        /// Chosen on the node in the graph, and decides which of the two paths OnExecute takes.
        /// </summary>
        public Type type;

        private IEnumerator enumerator = null;

        /// <summary>
        /// Produces labels such as "DeckLoad" or "DeckShow".
        /// </summary>
        protected override string info
        {
            get
            {
                return "Deck" + type;
            }
        }

        protected override void OnExecute()
        {
            base.OnExecute();

            if(type == Type.Load)
            {
                SceneFront.TryShowLoading(true, true);

                // Only created here and not advanced, so its first step runs in the first
                // OnUpdate.
                enumerator = LoadDeck();
            }
            if(type == Type.Show)
            {
                ShowDeck();
            }
        }

        protected override void OnUpdate()
        {
            // In Show mode the enumerator is never created, so the task ends on its first update.
            if (enumerator != null && !enumerator.MoveNext()) { enumerator = null; }

            if (enumerator == null) { EndAction(); }
        }

        protected override void OnStop()
        {
            // The deck tutorial popup is requested only after a Load, and only if a SceneFront
            // instance exists.
            if(type == Type.Load)
            {
                SingletonMonoBehaviour<SceneFront>.TryAction(front =>
                {
                    front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_deck);
                });
            }
        }

        protected override void OnBack()
        {
            if (type == Type.Show)
            {
                SceneManager.TrySendEvent(SceneSendKey.FormationMenu);
            }
        }

        #region private method

        IEnumerator LoadDeck()
        {
            UserDeckData data = null;
            ApiCall.GetUserDeckData(res =>
            {
                data = res;
            });

            // Polls once per update until the API callback has stored the response.
            while (data == null) { yield return null; }

            FormationManager.Data.SetDeckData(data);
            // Sets IsReady, which FormationAction waits for before switching scenes. The loop
            // below then waits until the scene reports IsEnable.
            FormationManager.Scene.LoadFinish();

            // ロード完了待ち
            while (!FormationManager.Scene.IsEnable) { yield return null; }

            FormationManager.Front.Menu.SetActive(true);
            FormationManager.Front.Menu.SetPath("装備リスト");

            FormationManager.UI.Menu.SetActive(true);
            FormationManager.UI.Party.SetActive(true);
            FormationManager.UI.Party.Setup();
        }

        void ShowDeck()
        {
            // Hides the loading screen that the Load path or ActionSetup showed.
            SceneFront.TryShowLoading(false, true);

            // Clears slots and ids, so a finished edit does not carry its selection into the next
            // one.
            FormationManager.State.Clear();

            FormationManager.Front.WeaponList.SetActive(false);
            FormationManager.Front.JobList.SetActive(false);
            FormationManager.Front.Menu.SetPath("装備リスト");

            FormationManager.UI.Party.Refresh();
        }

        #endregion private method
    }
}
