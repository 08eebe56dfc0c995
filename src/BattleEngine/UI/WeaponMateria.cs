/*
 * One player's card in the materia growth panel. Setup fills the name, rarity icon and picture,
 * and sets up one MateriaLevel row per materia, passing the player's MateriaExpAddition to every
 * row. Play returns a sequence that counts the addition text from 0 to exp while each active row
 * animates, for MateriaGrowth to join into its combined tween.
 */
namespace BattleEngine.UI
{
    using DG.Tweening;
    using Nordatro;
    using Nordatro.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class WeaponMateria : MonoBehaviour
    {
        [SerializeField] private RawImage girlImage;
        [SerializeField] private Image rarityIcon;
        [SerializeField] private Text weaponName;
        [SerializeField] private Text addition;
        [SerializeField] private MateriaLevel[] materias;
        /// <summary>
        /// The gained experience, which MateriaGrowth also sums to decide whether to play sound.
        /// </summary>
        public int exp { get; private set; }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(ResultPlayer player)
        {
            var weaponData = player.Battle.Data.Weapon.Data;

            exp = player.MateriaExpAddition;
            // The addition text starts at 0 so Play can count it up.
            SetExp(0);

            weaponName.text = weaponData.Name;

            rarityIcon.sprite = IconAtlas.RarityIcon(weaponData.RarityCode);
            rarityIcon.SetNativeSize();

            if (weaponData.IsBreak) {
                girlImage.texture = BattleManager.Asset.WeaponDamageLL((int)weaponData.WeaponId);
            } else {
                girlImage.texture = BattleManager.Asset.WeaponStandLL((int)weaponData.WeaponId);
            }
            girlImage.enabled = true;
            girlImage.SetNativeSize();

            for (var i = 0; i < materias.Length; i++) {
                if (i < player.Materias.Length) {
                    materias[i].SetActive(true);
                    // Every materia row receives the same gain.
                    materias[i].Setup(player.Materias[i], exp);
                } else {
                    materias[i].SetActive(false);
                }
            }
        }

        public Tween Play(float time)
        {
            var sequence = DOTween.Sequence();

            // The text counter is appended first and the row tweens are then joined, so all of
            // them start together and run side by side. OnComplete sets the exact final value.
            sequence.Append(DOTween.To(() => {
                return 0;
            }, SetExp, exp, time).OnComplete(() => {
                SetExp(exp);
            }).SetEase(Ease.InOutQuart));

            for (var i = 0; i < materias.Length; i++) {
                if (materias[i].gameObject.activeSelf) {
                    var tween = materias[i].Play(time);
                    // Empty rows return no tween and are left out of the sequence.
                    if (tween != null) {
                        sequence.Join(tween);
                    }
                }
            }

            return sequence;
        }

        private void SetExp(int value)
        {
            addition.text = value.ToString();
        }

    }
}
