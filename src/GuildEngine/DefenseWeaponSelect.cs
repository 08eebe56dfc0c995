/*
 * A list entry for choosing the weapon that goes into a guild defense slot. It shows the weapon's
 * face texture once the cache returns it. On click it sends the choice to the server, using the
 * slot stored on DefenseWeaponUI, and then returns the scene to the defense weapon state.
 */
using System.Collections;
using System.Collections.Generic;
using Global;
using Nordatro;
using Menu;
using UnityEngine;

namespace GuildEngine
{
    public class DefenseWeaponSelect : ListWeapon
    {
        [SerializeField] private UIDragCamera dragCamera;
        [SerializeField] private UITexture face;

        public void SetupCamera (UIDraggableCamera draggableCamera)
        {
            this.dragCamera.draggableCamera = draggableCamera;
        }
        
        /// <summary>
        /// Asks the face cache once per frame until it returns a texture, then sets the widget to
        /// pixel size and ends. It must be run as a coroutine so that it can wait across frames.
        /// </summary>
        public IEnumerator SetupTexture(ClientWeapon weapon)
        {
            while (true)
            {
                if (face != null)
                {
                    face.mainTexture = Nordatro.Cache.GirlsFace.Fetch(weapon.userWeapon.weapon_id, weapon.userWeapon.IsBreak());
                }

                if (face.mainTexture != null)
                {
                    face.MakePixelPerfect();
                    yield break;
                }

                yield return null;
            }
        }

        private void OnClick()
        {
            SceneFront.TryShowLoading(true, true);
            var guildId = UserManager.Guild.id;
            var position = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.SelectedPosition;
            var userWeaponId = _weapon.userWeapon.id;
            // The loading overlay stays up until this callback runs; the callback hides it and
            // sends the DefenseWeapon event.
            ApiCall.SelectGuildDefenseUserWeapon(guildId, position, userWeaponId, call =>
            {
                SceneFront.TryShowLoading(false, true);
                Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.DefenseWeapon);
            });
        }
    }
}
