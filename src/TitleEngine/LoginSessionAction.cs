/*
 * Logs the player in with the stored unique key and device details, then, unless the account was
 * taken over, copies the login result into game data and downloads the master data tables.
 * OnExecute only creates the session enumerator. OnUpdate steps it once per frame and ends the
 * action when it runs out. OnStop turns the loading display off.
 */
namespace TitleEngine
{
    using System.Collections;
    using UnityEngine;

    public class LoginSessionAction : TitleActionTask
    {
        protected override string info
        {
            get
            {
                return "Session";
            }
        }

        protected override void OnExecute()
        {
            // Only creates the enumerator; none of the code in Session runs until the first
            // MoveNext in OnUpdate.
            this.session = this.Session();
        }

        protected override void OnUpdate()
        {
            // The first call that finds the enumerator finished nulls it, so EndAction runs in
            // that same frame.
            if (this.session != null && !this.session.MoveNext())
            {
                this.session = null;
            }
            if (this.session == null)
            {
                base.EndAction();
            }
        }

        protected override void OnStop()
        {
            // Passes false to TryShowLoading, the counterpart of the true call VersionCheckAction
            // makes when it starts.
            Nordatro.SceneFront.TryShowLoading(false, true);
        }

        private IEnumerator Session()
        {
            // Stays null until the Login callback stores a result, and the loop below waits on
            // that, so a callback that never fires or passes null keeps the action running.
            Model.LoginResult login = null;
            string device = SystemInfo.deviceModel;
            string osVersion = SystemInfo.operatingSystem;
            string appVersion = AppVersion.VersionName;
            ApiCall.Login(this.LoginState.UniqueKey, device, osVersion, appVersion, delegate (Model.LoginResult result)
            {
                login = result;
            });
            while (login == null)
            {
                yield return null;
            }
            // A taken-over account shows the device change finish panel with the current user code
            // and stops here, so no login fields are stored and no master data is downloaded.
            if (login.error_reason == "TakenOver")
            {
                TitleScene.Title.DeviceChangeFinish.Setup(Nordatro.PersonalData.UserCode);
                TitleScene.Title.DeviceChangeFinish.gameObject.SetActive(true);
                Nordatro.SingletonMonoBehaviour<TitleScene>.Instance.DeviceChange.ReceiverEnable(true);
            }
            else
            {
                // Each tutorial popup flag is copied from the matching login field under its own
                // key.
                Nordatro.PersonalData.UserCode = login.user_code;
                Nordatro.GameData.ScenarioVersion = login.scenario_version;
                Nordatro.GameData.ShowSerialCode = login.show_serial;
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_chat", login.tutorial_popup_chat);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_deck", login.tutorial_popup_deck);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_gacha", login.tutorial_popup_gacha);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_item", login.tutorial_popup_item);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_link", login.tutorial_popup_link);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_login_bonus", login.tutorial_popup_login_bonus);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_multi", login.tutorial_popup_multi);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_reinforce", login.tutorial_popup_reinforce);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_repair", login.tutorial_popup_repair);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_serial", login.tutorial_popup_serial);
                Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_supply", login.tutorial_popup_supply);
                // Set true only on a successful login; VersionCheckAction clears it before the
                // version check.
                Nordatro.AppToken.TokenSend = true;
                // Stepped inside this enumerator, so the session enumerator yields
                // until the download finishes.
                IEnumerator download = this.MasterDownload();
                while (download.MoveNext())
                {
                    yield return download.Current;
                }
            }
            yield break;
        }

        private IEnumerator MasterDownload()
        {
            // Set last in the callback, so the wait below ends only after every table has been
            // loaded.
            bool isApi = false;
            ApiCall.GetMasterData(delegate (Model.MasterDataSet v)
            {
                ReinforceEngine.RemodelEvolutionRecipe.LoadEvolutionRecipe(v.evolution_recipes);
                ReinforceCost.LoadReinforceCost(v.reinforce_costs);
                ItemData.LoadItems(v.items);
                // The same weapons list feeds both the weapon collection and the evolve weapon
                // list.
                WeaponCollection.LoadWeaponCollectionList(v.weapons);
                WeaponParameterRank.LoadWeaponParameterRank(v.weapon_parameter_ranks);
                EvolveWeaponList.LoadEvolveWeaponList(v.weapons);
                Menu.ScenarioData.LoadScenarios(v.scenarios);
                isApi = true;
            });
            while (!isApi)
            {
                yield return null;
            }
            yield break;
        }

        /// <summary>
        /// Null before OnExecute and again after the session has finished.
        /// </summary>
        private IEnumerator session;
    }
}
