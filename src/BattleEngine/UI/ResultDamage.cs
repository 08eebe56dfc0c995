/*
 * Result panel showing one player's damage total with the weapon and partner pictures. Setup
 * stores the damage, resets the text to 0 and loads the textures. Play counts the text up to the
 * total over 0.8 seconds with a count-up sound, and finishes at once when ResultState.IsTapWait is
 * cleared.
 */
namespace BattleEngine.UI
{
    using DG.Tweening;
    using Nordatro;
    using Sound = Nordatro.Sound;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class ResultDamage : MonoBehaviour
    {
        [SerializeField] private Text damageText;
        [SerializeField] private Text girlName;
        [SerializeField] private Text soulName;
        [SerializeField] private RawImage girlImage;
        [SerializeField] private RawImage soulImage;
        private long damage;

        public void Setup(Player player, long damage)
        {
            this.damage = damage;
            this.damageText.text = "0";

            girlName.text = player.Data.Weapon.Data.Name;
            soulName.text = player.Data.Job.Name;

            var weaponId = (int)player.Data.Weapon.Data.WeaponId;
            // A broken weapon is shown with its damage picture instead of its standing picture.
            if (player.Data.Weapon.Data.IsBreak) {
                girlImage.texture = BattleManager.Asset.WeaponDamageLL(weaponId);
            } else {
                girlImage.texture = BattleManager.Asset.WeaponStandLL(weaponId);
            }
            girlImage.SetNativeSize();

            var textureId = (int)player.Data.TextureId;
            soulImage.texture = BattleManager.Asset.PartnerStand(textureId);
            soulImage.SetNativeSize();
        }

        public IEnumerator Play(ResultState state)
        {
            var counter = DOTween.To(() => {
                return 0L;
            }, (long v) => {
                SetCount(v);
            }, damage, 0.8f).SetEase(Ease.InOutQuart);

            var sound = SoundController.PlaySE(Sound.SE.CountUp, null, null);
            state.IsTapWait = true;

            // After a tap, Kill(true) completes the counter so the full total is written before
            // the loop ends; the sound is stopped only if it is still playing.
            while (counter.IsPlaying()) {
                yield return null;
                if (!state.IsTapWait) {
                    counter.Kill(true);
                    if (sound.IsPlaying) {
                        sound.Stop();
                    }
                }
            }
        }

        private void SetCount(long value)
        {
            // The "#,0" pattern groups thousands and always shows at least one digit, e.g. 1234567
            // becomes "1,234,567" under a culture that uses commas.
            damageText.text = string.Format("{0:#,0}", value);
        }
    }
}
