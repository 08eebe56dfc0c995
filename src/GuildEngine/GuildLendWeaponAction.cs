/*
 * Guild node-canvas action that fetches the guild's lent weapons and shows them in LendWeaponUI.
 * OnUpdate advances the request enumerator once per update. Unlike the defense weapon actions,
 * this enumerator keeps yielding until the response callback has run. OnStop destroys the created
 * weapons.
 */
using System.Collections;
using Nordatro;
using Model;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildLendWeaponAction : LegacyNodeCanvas.ActionTask
    {
        IEnumerator enumerator;

        IEnumerator GetLendWeaponList()
        {
            bool isApi = true;
            ApiCall.GetGuildLendingUserWeapons((GuildLendingUserWeaponList res) =>
                {
                    // Activation of the root is passed as the callback to CreateLendingWeapons, so
                    // the list may still be building when isApi is cleared.
                    StartCoroutine(SingletonMonoBehaviour<GuildSceneManager>.Instance.LendWeaponUI.CreateLendingWeapons(res.guild_lending_user_weapons, () =>
                        SingletonMonoBehaviour<GuildSceneManager>.Instance.LendWeaponUI.RootActive(true)));
                    isApi = false;
                });
            // One yield per update until the callback clears isApi.
            while (isApi)
                yield return null;
        }

        protected override void OnExecute()
        {
            enumerator = GetLendWeaponList();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
                if (!enumerator.MoveNext())
                    enumerator = null;
            if (enumerator == null)
            { }
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.LendWeaponUI.DestroyWeapons();
        }
    }
}
