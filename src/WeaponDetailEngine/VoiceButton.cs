/*
 * On click, calls AudioWeapon.Play with the id of WeaponDetail.Instance.WeaponData, so a Show call
 * must already have stored a weapon.
 */
using UnityEngine;


namespace WeaponDetailEngine
{
    public class VoiceButton : MonoBehaviour
    {
        #region - Callback -

        private void OnClick()
        {
            int weaponID = WeaponDetail.Instance.WeaponData.id;
            Nordatro.AudioWeapon.Play(weaponID, 3, false);
        }

        #endregion
    }
}
