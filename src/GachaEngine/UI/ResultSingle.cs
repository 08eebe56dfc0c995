/*
 * Shows the single-draw result for one UserWeapon. Setup loads the weapon's bundle, sets the stand
 * and card textures at native size, shows at most one karma badge and fills the status panel. The
 * weapon is kept so that DetailAction can open its status. Clear unloads both textures and drops
 * the weapon, so a later DetailAction passes null.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using AssetLoad;
using Model;

namespace GachaEngine.UI
{
    public class ResultSingle : MonoBehaviour
    {
        [SerializeField]
        ResultSingleStatus status;
        [SerializeField]
        RawImage girlImage;
        [SerializeField]
        RawImage cardImage;
        [SerializeField]
        GameObject karmaNew;
        [SerializeField]
        GameObject karmaUp;
        [SerializeField]
        GameObject karmaMax;
        [SerializeField]
        Text karmaNewValue;
        [SerializeField]
        Text karmaUpValue;

        UserWeapon userWeapon;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public IEnumerator Setup(UserWeapon userWeapon)
        {
            this.userWeapon = userWeapon;

            using (var asset = new WeaponParts(userWeapon.weapon_id))
            {
                var load = asset.LoadBundle();
                while (load.MoveNext()) yield return null;

                girlImage.texture = asset.LoadTexture("stand_ll");
                girlImage.SetNativeSize();

                cardImage.texture = asset.LoadTexture("card");
                cardImage.SetNativeSize();
            }

            // All three badges are hidden first, then one is chosen in order: limit_break_max,
            // else auto_limit_break with mature_diff, else new_arrival with mature. A weapon with
            // none of these flags shows no badge.
            karmaNew.SetActive(false);
            karmaUp.SetActive(false);
            karmaMax.SetActive(false);
            if (userWeapon.limit_break_max)
            {
                karmaMax.SetActive(true);
            }
            else if (userWeapon.auto_limit_break)
            {
                karmaUp.SetActive(true);
                karmaUpValue.text = userWeapon.mature_diff.ToString();
            }
            else if (userWeapon.new_arrival)
            {
                karmaNew.SetActive(true);
                karmaNewValue.text = userWeapon.mature.ToString();
            }

            status.Setup(userWeapon);
        }

        public void DetailAction()
        {
            WeaponStatus.StatusManager.Show(userWeapon);
        }

        public void Clear()
        {
            // Each texture is checked for null, so Clear can run before Setup or twice in a row.
            if (girlImage.texture != null)
            {
                Unloader.Texture(girlImage.texture);
                girlImage.texture = null;
            }

            if (cardImage.texture != null)
            {
                Unloader.Texture(cardImage.texture);
                cardImage.texture = null;
            }

            userWeapon = null;
        }
    }
}
