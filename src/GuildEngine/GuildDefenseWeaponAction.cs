/*
 * Guild node-canvas action that fetches the guild's lent weapons and shows them in
 * DefenseWeaponUI. OnExecute clears the selected weapon id and creates the request enumerator,
 * which OnUpdate advances once per update until it ends; OnStop hides the UI and destroys its
 * parts.
 */
using System.Collections;
using Menu;
using Nordatro;
using Model;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildDefenseWeaponAction : LegacyNodeCanvas.ActionTask
    {
        IEnumerator enumerator;

        IEnumerator GetDefenseWeapon()
        {
            // The response array goes to CreateDefenseWeapons, started as a coroutine; the root is
            // activated only through the callback passed to it.
            ApiCall.GetGuildLendingUserWeapons((v) =>
                StartCoroutine(SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.
                    CreateDefenseWeapons(v.guild_lending_user_weapons, () =>
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.RootActive(true)))
            );
            // Yields once without waiting for the response, so the enumerator ends on its second
            // MoveNext whether or not the callback has run.
            yield return null;
        }

        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.SelectedUserWreaponId = 0;
            enumerator = GetDefenseWeapon();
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
            SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.DestroyParts();
        }
    }
}
