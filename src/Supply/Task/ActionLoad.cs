/*
 * State machine action that shows the loading screen and fetches deck data. Once the scene is
 * enabled, it builds the deck pages and the menu.
 */
using System.Collections;
using UnityEngine;
using Nordatro;
using Nordatro.UI;
using NodeCanvas.Framework;
using Model;
using Global.UI;

namespace Supply.Task
{
    public class ActionLoad : SupplyActionTask
    {
        private IEnumerator load;

        protected override string info
        {
            get { return "Load"; }
        }

        protected override void OnExecute()
        {
            SceneFront.TryShowLoading(true, true);
            load = Load();
        }

        protected override void OnUpdate()
        {
            // The coroutine is stepped by hand, one MoveNext per frame; the action ends only after
            // the coroutine has finished and the scene is enabled.
            if (load != null && !load.MoveNext()) load = null;
            if (load == null && SupplyManager.Scene.IsEnable) EndAction();
        }

        protected override void OnStop()
        {
            // One page per deck plus a final page for weapons outside decks; for example, 4 decks
            // give 5 pages and 5 page dots.
            int num = SupplyManager.Data.UserDecks.Length + 1;

            SupplyManager.UI.Deck.SetActive(true);
            SupplyManager.UI.Deck.Setup(num);
            SupplyManager.UI.Menu.SetActive(true);
            SupplyManager.UI.Menu.UpdateSupplyMP();
            SupplyManager.UI.Menu.Pagedots.Setup(num);

            MenuVoice.Play("menu_supply");

            SceneFront.TryShowLoading(false, true);
            Manager.TryAction((Manager manager) => manager.HeaderButton.ActiveLabel(HeaderLabel.Supply));

            SceneFront.TryAction((SceneFront front) => front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_supply));
        }

        private IEnumerator Load()
        {
            UserDeckData data = null;
            // Polls each frame until the callback sets data; LoadFinish is called only after the
            // data has been stored in SupplyData.
            ApiCall.GetUserDeckData((res) => { data = res; });
            while (data == null) yield return null;

            SupplyManager.Data.SetUserDeckData(data);
            SupplyManager.Scene.LoadFinish();
        }
    }
}
