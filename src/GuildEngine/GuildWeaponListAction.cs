/*
 * Action task for the guild weapon list. It turns on the sort button first. If the weapon maker
 * has no parent entries yet, it shows a loading overlay, fetches the user's weapons into
 * DeckManager.userWeapons and starts loading their textures. It then builds the weapon views and
 * shows the scrolling camera. OnUpdate drives the iterator one step per update.
 */
using Nordatro;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildWeaponListAction : ActionTask
    {
        private IEnumerator enumerator;

        IEnumerator GetWeaponList()
        {
            // An empty parentList triggers the fetch. When the list already has entries, the API
            // call and the loading overlay are skipped and the code goes straight to
            // MakeWeaponsUGUI.
            if(SingletonMonoBehaviour<GuildWeaponMaker>.Instance.parentList.Count == 0)
            {
                SceneFront.TryShowLoading(true, true);

                bool isApi = true;
                ApiCall.GetUserWeapons(
                    delegate (Model.UserWeaponList res)
                    {
                        // The dictionary is cleared and then refilled, keyed by user weapon id.
                        // Weapons missing from the response are dropped, and if an id appears
                        // twice the last entry wins.
                        DeckManager.userWeapons.Clear();

                        foreach (Model.UserWeapon uw in res.user_weapons)
                        {
                            ClientWeapon cw = new ClientWeapon(uw);
                            DeckManager.userWeapons[uw.id] = cw;
                        }

                        SingletonMonoBehaviour<GuildWeaponMaker>.Instance.LoadWeaponTextures();
                        isApi = false;
                    }
                );

                while (isApi)
                {
                    yield return null;
                }
            }

            SingletonMonoBehaviour<GuildWeaponMaker>.Instance.MakeWeaponsUGUI();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.LendWeaponUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollCameraActive(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Scrollbar.ResetPosition();
            // The overlay is hidden on both paths, including the one where it was never shown.
            SceneFront.TryShowLoading(false, true);
        }

        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SortButtonEnable(true);
            enumerator = GetWeaponList();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SortButtonEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollCameraActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Scrollbar.ResetPosition();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollBarActive(false);
        }
    }
}
