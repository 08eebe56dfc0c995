/*
 * NodeCanvas action for the bed (dock) screen, with its behaviour picked by the state field. Show
 * and Refresh only switch panels and end on the first update. Load, Addition and Welcome create
 * enumerators that OnUpdate steps once per frame, ending the action when they run out. Load
 * fetches dock data and the crane asset, Welcome plays the entry effect and unloads that asset,
 * and Addition takes the purchase of a locked dock through a confirmation, a diamond check and a
 * two-step server call before reloading dock data.
 */
using System;
using Nordatro;
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Hospital.Task
{
    public class ActionBed : HospitalActionTask
    {
        public enum State
        {
            Load,
            Show,
            Refresh,
            Addition,
            Welcome
        }

        public State state;

        /// <summary>
        /// Null means nothing is pending, so the next OnUpdate ends the action.
        /// </summary>
        private System.Collections.IEnumerator enumerator;

        protected override string info
        {
            get { return "Bed" + state.ToString(); }
        }

        protected override void OnExecute()
        {
            // 表示してるだけのModeはその後の処理が早い
            if (state == State.Show)
            {
                HospitalManager.UI.Weapons.SetActive(false);
                HospitalManager.UI.Beds.SetActive(true);
            }

            if (state == State.Refresh)
            {
                HospitalManager.UI.Weapons.SetActive(false);
                HospitalManager.UI.Beds.SetActive(true);
                HospitalManager.UI.Beds.Refresh();
            }
            
            if (state == State.Load)
            {
                // The loading indicator turned on here stays on until Welcome turns it off.
                SceneManager.SetLoading(true);
                // Unlike Addition and Welcome, this enumerator is not stepped here, so its first
                // step runs in OnUpdate.
                enumerator = LoadData();
            }

            if (state == State.Addition)
            {
                enumerator = Addition();
                // The first step runs at once, so the confirm popup opens in the same frame the
                // action starts.
                enumerator.MoveNext();
            }

            if (state == State.Welcome)
            {
                enumerator = Welcome();
                enumerator.MoveNext();
            }
        }

        protected override void OnUpdate()
        {
            // Steps the enumerator once per frame; when it finishes, the action ends in that same
            // update.
            if (enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }

            if (enumerator == null)
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            // Only the Load state asks the front scene for the repair tutorial popup when it
            // stops.
            if (state == State.Load)
            {
                SceneFront.TryAction(front =>
                {
                    front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_repair);
                });
            }
        }

        System.Collections.IEnumerator LoadData()
        {
            Model.DockData data = null;
            // The request is sent first and the crane asset loads while it is in flight; the
            // response is awaited only after loading ends.
            ApiCall.GetDockData(res => data = res);

            var loadCran = HospitalManager.Asset.LoadCran();
            while (loadCran.MoveNext())
            {
                yield return null;
            }
            
            // Waits with no timeout, so the action keeps running until the callback fills data.
            while (data == null)
            {
                yield return null;
            }

            HospitalManager.Data.SetDockData(data);

            var scene = HospitalManager.Scene;
            scene.LoadFinish();
            // The bed UI is built only once the scene reports enabled, which SetEnable sets from
            // elsewhere.
            while (!scene.IsEnable)
            {
                yield return null;
            }
            
            HospitalManager.UI.Menu.SetActive(true);
            HospitalManager.UI.Beds.SetActive(true);
            HospitalManager.UI.Beds.Setup();
        }

        System.Collections.IEnumerator Welcome()
        {
            // Clears the loading indicator that the Load state turned on.
            SceneManager.SetLoading(false);
            
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Repair);
            });
            
            var welcome = HospitalManager.Front.WelcomeEffect;
            
            welcome.SetActive(true);
            var effect = welcome.Show();

            while (effect.MoveNext())
            {
                yield return null;
            }

            welcome.SetActive(false);

            // Releases the crane asset that LoadData loaded, once the welcome effect has finished.
            HospitalManager.Asset.UnloadCran();
        }

        System.Collections.IEnumerator Addition()
        {
            var message = HospitalManager.Data.ConfirmMessage;
            var seq = HospitalManager.State.DockSequence;

            var dock = HospitalManager.Data.FindDock(seq);

            // An unknown dock sequence ends the action without showing anything.
            if (dock == null)
            {
                yield break;
            }

            // ConfirmMessage is a format string: {0} becomes the unlock cost and {1} the dock
            // sequence, e.g. cost 50 and sequence 3 fill those two slots.
            message = string.Format(message, dock.unlock_cost.quantity, dock.sequence);
            
            bool? submit = null;

            // AdditionConfirm calls this after its hide animation; the loading indicator goes on
            // for either answer, and the No path turns it off below.
            HospitalManager.Front.AdditionConfirm.Show(message, yes =>
            {
                SceneFront.TryShowLoading(true, true);
                submit = yes;
            });

            while (submit == null)
            {
                yield return null;
            }

            if (!submit.Value)
            {
                SceneFront.TryShowLoading(false, true);
                yield break;
            }

            // ダイヤが足りない
            if (Menu.UserManager.Diamond < dock.unlock_cost.quantity)
            {
                // The answer slot is reused for the diamond-shop prompt, so it is reset before
                // asking; either answer then ends the action.
                submit = null;
                SceneFront.TryShowLoading(false, true);
                SceneFront.TryShowSelect("ダイヤが不足しています。\nダイヤを購入しますか？", "", yes => submit = yes);
                
                while (submit == null)
                {
                    yield return null;
                }

                if (submit.Value)
                {
                    SceneManager.TrySendEvent(SceneSendKey.DiamondShop);
                }
                yield break;
            }
            
            
            // Two-step purchase: the confirm call returns a transaction id, and the execute call
            // then uses it.
            ApiCall.ConfirmDockOpenResponse confirm = null;
            ApiCall.ConfirmDockOpen(dock.sequence, res => confirm = res);

            while (confirm == null)
            {
                yield return null;
            }

            
            Model.DockOpenResult result = null;
            ApiCall.ExecuteDockOpen(confirm.transaction_id, res => result = res);
            while (result == null)
            {
                yield return null;
            }
            
            // The local diamond balance is replaced with the server's value.
            Menu.UserManager.diamond = result.diamond_amount;

            // データをここでもらいに行く
            Model.DockData data = null;
            // Dock data is fetched again so the opened dock and AdditionSequence are current
            // before the beds refresh.
            ApiCall.GetDockData(res => data = res);

            while (data == null)
            {
                yield return null;
            }

            HospitalManager.Data.SetDockData(data);
            HospitalManager.UI.Beds.Refresh();
            SceneFront.TryShowLoading(false, true);
        }
    }
}
