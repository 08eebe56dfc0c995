/*
 * One cell of the weapon list. Setup stores the weapon id and lock state, starts the face load and
 * hooks up the cell's WeaponParts. Update then calls UpdateImage every frame until the face is
 * set. Tapping an unlocked weapon writes its id into FormationManager.State.WeaponId, and a long
 * press opens its status.
 */
using UnityEngine;

namespace Formation.UI
{
    using Nordatro;
    using Nordatro.UI;
    using Note.UI;
    using Nordatro.Sound;

    public class WeaponItem : MonoBehaviour
    {
        [SerializeField]
        WeaponParts parts       = null;
        [SerializeField]
        UIScrollRect scroll     = null;

        
        /// <summary>
        /// Setup with null stores -1, which a tap then writes to State.WeaponId; 0 is the value
        /// before any Setup and makes UpdateImage return.
        /// </summary>
        int  weaponId           = 0;
        bool finished           = false;
        bool locked             = false;

        
        void Update()
        {
            UpdateImage();
        }

        public void Setup(Model.UserWeapon uWeapon)
        {
            if(uWeapon != null)
            {
                locked          = false;
                locked         |= uWeapon.hunting;
                locked         |= uWeapon.in_depot;
                finished        = false;

                weaponId        = uWeapon.weapon_id;
            }
            else
            {
                locked          = false;
                finished        = true;
                weaponId        = -1;
            }


            // The load starts here; UpdateImage then polls GetGirlFace until SetFace reports
            // success.
            FormationManager.Asset.LoadGirlsFace(uWeapon);

            parts.Setup(uWeapon);
            parts.SetScrollRect(scroll);
            parts.EnableClick(true);
            parts.onClick = OnClickAction;
            parts.onLongPress = OnWeaponStatus;

            // Locked weapons are masked but stay clickable, so a tap plays the KeyOpen sound
            // instead of selecting.
            parts.EnableMask(locked);
            
            UpdateImage(false);
        }

        public void UpdateImage(bool tween = true)
        {
            // finished becomes whatever SetFace returns, so a false result is retried on the next
            // frame through Update.
            if(finished || weaponId == 0){ return; }


            var uWeapon = FormationManager.Data.GetUserWeapon(weaponId);
            finished = parts.SetFace(FormationManager.Asset.GetGirlFace(uWeapon), tween);
        }


        public void OnClickAction()
        {
            if(locked)
            {
                SoundController.PlaySE(SE.KeyOpen);
                return;
            }

            SoundController.PlaySE(SE.TapNext);
            FormationManager.State.WeaponId = weaponId;
        }

        public void OnWeaponStatus()
        {
            if(0 < weaponId)
            {
                SoundController.PlaySE(SE.TapNext);

                var userWeapon  = FormationManager.Data.GetUserWeapon(weaponId);
                WeaponStatus.StatusManager.Show(userWeapon);
            }
        }
    }
}
