/*
 * State-machine action that shows the loading screen and steps a coroutine each update. The
 * coroutine requests serial data from the API, loads the part textures and waits for the response.
 * It then stores the data and loads every reward image before calling LoadFinish. The action ends
 * only when the coroutine is done and the scene is enabled. Stopping the action shows the serial
 * tutorial popup through SceneFront.
 */
using System.Collections;
using UnityEngine;
using NodeCanvas.Framework;
using Model;
using Nordatro;

namespace InviteSerial.Task
{
    public class ActionLoad : InviteSerialActionTask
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
            if (load != null)
                if (!load.MoveNext())
                    load = null;

            // Both must hold: the coroutine is finished and IsEnable has been set through
            // SetEnable(true).
            if (load == null && InviteSerialManager.Scene.IsEnable)
            {
                SceneFront.TryShowLoading(false, true);
                EndAction();
            }
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<SceneFront>
                .TryAction(delegate (SceneFront front) { front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_serial); });
        }

        private IEnumerator Load()
        {
            var asset = InviteSerialManager.Asset;

            UserInviteSerialData data = null;
            // The callback only stores the response; the poll below waits for it, so the parts
            // load while the request is in flight.
            ApiCall.GetUserInviteSerialData(delegate (UserInviteSerialData res)
            {
                data = res;
            });

            IEnumerator partsLoad = asset.LoadParts();
            while (partsLoad.MoveNext())
                yield return null;

            // Keeps yielding until the callback has fired; if it never fires, the action stays
            // here.
            while (data == null)
                yield return null;

            InviteSerialManager.Data.SetSerialData(data);

            // Rewards load one after another; for example, 2 serials with 3 rewards each step
            // through 6 loads in turn.
            foreach (UserInviteSerial userSerial in data.user_invite_serials)
            {
                foreach (InviteSerialReward reward in userSerial.invite_serial.issuer_invite_serial_rewards)
                {
                    IEnumerator loadReward = asset.LoadReward(reward);
                    while (loadReward.MoveNext())
                        yield return null;
                }
            }

            // Sets IsReady, which InviteSerialAction polls before switching to this scene.
            InviteSerialManager.Scene.LoadFinish();
        }
    }
}
