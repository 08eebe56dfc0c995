/*
 * Guild node-canvas action that requests the weapons borrowed by the user's guild, preloads a face
 * for each and builds DefenseWeaponSelectUI's list. OnUpdate advances the request enumerator once
 * per update; OnStop only stops the camera scroll action.
 */
using System.Collections;
using Menu;
using Nordatro;
using Model;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildDefenseWeaponSelectAction : LegacyNodeCanvas.ActionTask
    {
        IEnumerator enumerator;

        IEnumerator GetBorrowingWeapon()
        {
            // Menu.UserManager.Guild.id is the value GuildLoadAction stores from the my-guild
            // response.
            ApiCall.GetGuildBorrowingUserWeapons(Menu.UserManager.Guild.id, (v) =>
                {
                    foreach (var weapon in v.guild_lending_user_weapons)
                    {
                        var cl = new ClientWeapon(weapon.user_weapon);
                        // Each entry is wrapped in a ClientWeapon so its weapon id and break state
                        // select the face to load before the list is built.
                        Nordatro.Cache.GirlsFace.Load(cl.userWeapon.weapon_id, cl.userWeapon.IsBreak());
                    }
                    UnityEngine.Debug.Log(v.guild_lending_user_weapons.Length);
                    // The camera widget is enabled through the callback passed to
                    // CreateDefenseWeapons.
                    StartCoroutine(SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponSelectUI.
                        CreateDefenseWeapons(v.guild_lending_user_weapons, () =>
                                SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(true)));
                });
            // Yields once without waiting, so the enumerator ends before the response arrives.
            yield return null;
        }

        protected override void OnExecute()
        {
            enumerator = GetBorrowingWeapon();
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
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraScrollActionStop();
        }
    }
}
