/*
 * Result card for a drawn weapon. Setup keeps the weapon, links dragging to the given scroll view,
 * shows the supplied texture and fills rarity, name, level, stats, karma and rank icons. OnClick
 * opens the status screen for the kept weapon and plays a tap sound, and Clear unloads the texture
 * and drops the weapon.
 */
using Nordatro;
using Nordatro.UI;
using Model;
using WeaponStatus;
using UnityEngine;
using UnityEngine.UI;
using Nordatro.Sound;
using AssetLoad;

namespace GachaEngine.UI
{
    public class WeaponItem : MonoBehaviour
    {
        [SerializeField] private UIDragScrollView drag;
        [SerializeField] private RawImage girlTexture;
        [SerializeField] private Image rarityIcon;
        [SerializeField] private Text nameText;
        [SerializeField] private Text karmaText;
        [SerializeField] private Text karmaBeforeText;
        [SerializeField] private Text karmaAfterText;
        [SerializeField] private Text levelCurrent;
        [SerializeField] private Text levelMaximum;
        [SerializeField] private Text hpText;
        [SerializeField] private Text lpText;
        [SerializeField] private Text atkText;
        [SerializeField] private Text defText;
        [SerializeField] private Image atkRank;
        [SerializeField] private Image defRank;
        [SerializeField] private GameObject karmaUp;
        [Space(10), SerializeField] private GameObject karmaNewFlag;
        [SerializeField] private GameObject karmaUpFlag;
        [SerializeField] private GameObject karmaMaxFlag;
        
        private UserWeapon userWeapon;

        // UI初期化
        public void Setup(UserWeapon userWeapon, Texture2D texture, UIScrollView scrollView)
        {
            this.userWeapon = userWeapon;
            drag.scrollView = scrollView;

            girlTexture.texture = texture;
            girlTexture.SetNativeSize();

            // All three flags are cleared first, then at most one is shown, in the order max, up,
            // new. A weapon both at max and auto-broken shows only the max flag.
            karmaNewFlag.SetActive(false);
            karmaUpFlag.SetActive(false);
            karmaMaxFlag.SetActive(false);
            if (userWeapon.limit_break_max)
            {
                karmaMaxFlag.SetActive(true);
            }
            else if (userWeapon.auto_limit_break)
            {
                karmaUpFlag.SetActive(true);
            }
            else if (userWeapon.new_arrival)
            {
                karmaNewFlag.SetActive(true);
            }

            // レアリティ
            rarityIcon.sprite = IconAtlas.RarityIcon(userWeapon.weapon.rarity_code);
            rarityIcon.SetNativeSize();
            // 名前
            nameText.text = userWeapon.weapon.name;
            // レベル
            levelCurrent.text = userWeapon.level.ToString();
            // Shown after the current level, for example "/80".
            levelMaximum.text = "/" + userWeapon.max_level;
            // ステータス
            hpText.text = string.Format("{0:#,##0}", userWeapon.hp);
            lpText.text = string.Format("{0:#,##0}", userWeapon.lp);
            atkText.text = string.Format("{0:#,##0}", userWeapon.attack);
            defText.text = string.Format("{0:#,##0}", userWeapon.defense);
            // 因果
            if (userWeapon.auto_limit_break)
            {
                karmaUp.SetActive(true);
                karmaText.gameObject.SetActive(false);
                // The earlier value is derived by subtraction. With mature 5 and mature_diff 2 the
                // card shows 3 before and 5 after.
                karmaBeforeText.text = (userWeapon.mature - userWeapon.mature_diff).ToString();
                karmaAfterText.text = userWeapon.mature.ToString();
            }
            else
            {
                karmaUp.SetActive(false);
                karmaText.gameObject.SetActive(true);
                karmaText.text = userWeapon.mature.ToString();
            }
            // 攻撃力・防御力ランク
            atkRank.sprite = IconAtlas.ParameterRank(userWeapon.attack_rank);
            atkRank.SetNativeSize();
            defRank.sprite = IconAtlas.ParameterRank(userWeapon.defense_rank);
            defRank.SetNativeSize();
        }

        public void OnClick()
        {
            // Uses the weapon stored by Setup, which Clear sets to null.
            StatusManager.Show(userWeapon);
            SoundController.PlaySE(SE.TapNext, null, null);
        }

        public void Clear()
        {
            // The texture reference is nulled after unloading, so a repeated Clear skips the
            // unload.
            if (girlTexture.texture != null)
            {
                Unloader.Texture(girlTexture.texture);
                girlTexture.texture = null;
            }
            userWeapon = null;
        }
    }
}
