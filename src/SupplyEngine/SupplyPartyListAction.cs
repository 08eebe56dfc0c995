/*
 * Graph action for the supply party list. On entry it marks the scene as loaded, enables the
 * header, supply root, scroll view and party parent, builds the party frames and data, and copies
 * UserManager.mp into tmpMp. It also plays a random voice, shows the supply tutorial popup,
 * enables the back button and sets the header label and tips. On exit it disables the back button
 * again.
 */
using UnityEngine;

using Model;
using Nordatro;

namespace SupplyEngine
{
    [ParadoxNotion.Design.Category("Supply")]
    public class SupplyPartyListAction : NodeCanvas.Framework.ActionTask
    {
        /// <summary>
        /// One of these voice ids is picked at random on entry.
        /// </summary>
        private int[] assetVoiceIds = { 53, 54 };
        protected override void OnExecute()
        {
            Nordatro.SingletonMonoBehaviour<SupplyScene>.Instance.LoadFinish();
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.HeaderEnable(true);
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.SupplyRootEnable(true);
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.ScrollViewEnable(true);
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.PartyParentEnable(true);

            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.MakePartyFrame();
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.InitMyData();
            Menu.UserManager.tmpMp = Menu.UserManager.mp;
            // The integer overload of Random.Range excludes its maximum, so the index is 0 or 1
            // and either id can play.
            Nordatro.SoundController.PlayVoice(2001, assetVoiceIds[Random.Range(0, 2)], false, null, null);

            var sceneFront = Nordatro.SingletonMonoBehaviour<Nordatro.SceneFront>.Instance;
            // Unity's bool conversion skips the popup when the SceneFront instance is missing or
            // destroyed.
            if (sceneFront)
            {
                sceneFront.PopupTutorial.Show(Nordatro.PopupTutorial.Type.tutorial_popup_supply);
            }

            Nordatro.SingletonMonoBehaviour<Nordatro.SceneManager>.TryAction(scene =>
            {
                scene.BackButton.IsEnable = true;
            });
            Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Supply);
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Refuel);
            });
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            // Keeps the back button enabled only while this state is active.
            Nordatro.SingletonMonoBehaviour<Nordatro.SceneManager>.TryAction(scene =>
            {
                scene.BackButton.IsEnable = false;
            });
        }
    }
}
