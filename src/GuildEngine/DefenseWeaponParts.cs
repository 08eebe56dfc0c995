/*
 * Shows one lent weapon's texture in a defense slot. When pressed, it tells the guild scene
 * manager which slot and which user weapon were chosen. SetupPosition and Setup must both run
 * before the button is used, because the handler only reads the stored fields.
 */
using Global;
using UnityEngine;

namespace GuildEngine
{
    public class DefenseWeaponParts : MonoBehaviour
    {
        [SerializeField] private UnityEngine.UI.RawImage face;

        private int _userWeaponId;
        private int _position;

        public void SetupPosition (int position)
        {
            this._position = position;
        }
        
        public void Setup(Model.GuildLendingUserWeapon weapon, Texture2D texture)
        {
            this._userWeaponId = weapon.user_weapon.id;
            this.face.texture = texture;
            this.face.SetNativeSize();
        }

        public void OnPartsSelectButton()
        {
            // Both selection values are written before the event is sent, so the
            // DefenseWeaponSelect handling sees the current slot and weapon.
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.SelectedPosition = this._position;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.SelectedUserWreaponId = this._userWeaponId;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.DefenseWeaponSelect);
        }

    }
}
