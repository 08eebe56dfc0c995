/*
 * Displays a weapon's level, full-hit damage and four stats (max HP, attack, defense, break) as
 * numeric texts and horizontal gauges. SetWeapon takes master maximum values and SetUserWeapon the
 * owned weapon's current ones; each shows only level, full hit and rank icons at once and stores
 * the four stats in fields. StartTween then animates the stat texts and gauges from zero up to
 * those stored values. SetUserWeapon also blanks the texts and empties the gauges before that
 * tween, while SetWeapon leaves them as they were. UpdateWeapon does nothing.
 */
namespace WeaponStatus.UI
{
    using Nordatro;
    using Nordatro.UI;
    using Model;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class ParameterStatus : MonoBehaviour
    {
        [SerializeField] Text levelValue = null;
        [SerializeField] Text fullhitValue = null;
        [SerializeField] Text maxhpValue = null;
        [SerializeField] Text attackValue = null;
        [SerializeField] Text defenseValue = null;
        [SerializeField] Text breakValue = null;
        [SerializeField] RectTransform maxhpGauge = null;
        [SerializeField] RectTransform attackGauge = null;
        [SerializeField] RectTransform defenseGauge = null;
        [SerializeField] RectTransform breakGauge = null;
        [SerializeField] Image attackRankIcon = null;
        [SerializeField] Image defenseRankIcon = null;

        /// <summary>
        /// Targets written by SetWeapon or SetUserWeapon and read later by StartTween's tweens and
        /// completion callbacks.
        /// </summary>
        int weaponMaxhp;
        int weaponAttack;
        int weaponDefense;
        int weaponBreak;

        public void SetUserWeapon(UserWeapon userWeapon)
        {
            if (userWeapon != null) {
                levelValue.text = userWeapon.level.ToString();
                Weapon weapon = userWeapon.TryGetWeapon();
                int[] attackHits = weapon.attack_hits.ToIntArray();
                // Full hit is the sum of per-hit values times attack, e.g. hits 1, 2, 3 with
                // attack 100 give 600.
                int fulhit = attackHits.Sum() * userWeapon.attack;
                fullhitValue.text = fulhit.ToString();
                weaponMaxhp = userWeapon.max_hp;
                weaponAttack = userWeapon.attack;
                weaponDefense = userWeapon.defense;
                weaponBreak = userWeapon.break_value;
                attackRankIcon.sprite = IconAtlas.ParameterRank(userWeapon.attack_rank);
                defenseRankIcon.sprite = IconAtlas.ParameterRank(userWeapon.defense_rank);
            }

            // Runs even when userWeapon is null, clearing the stat texts and shrinking each gauge
            // to its minimum width.
            maxhpValue.text = string.Empty;
            attackValue.text = string.Empty;
            defenseValue.text = string.Empty;
            breakValue.text = string.Empty;
            SetGauge(maxhpGauge, 0.0f);
            SetGauge(attackGauge, 0.0f);
            SetGauge(defenseGauge, 0.0f);
            SetGauge(breakGauge, 0.0f);
            // Resizes both rank icons to whatever sprites they now hold.
            attackRankIcon.SetNativeSize();
            defenseRankIcon.SetNativeSize();
        }

        public void SetWeapon(Weapon weapon)
        {
            levelValue.text = weapon.max_max_level.ToString();
            int[] attackHits = weapon.attack_hits.ToIntArray();
            int fulhit = attackHits.Sum() * weapon.max_attack;
            fullhitValue.text = fulhit.ToString();
            weaponMaxhp = weapon.max_hp;
            weaponAttack = weapon.max_attack;
            weaponDefense = weapon.max_defense;
            weaponBreak = weapon.max_break;
            attackRankIcon.sprite = IconAtlas.ParameterRank(weapon.max_attack_rank);
            defenseRankIcon.sprite = IconAtlas.ParameterRank(weapon.max_defense_rank);
        }

        public void UpdateWeapon(Weapon weapon)
        {
        }

        public void StartTween()
        {
            // All four gauges share one scale, the largest of the four master maxima, so bars
            // compare across stats; e.g. if that is 5000, attack 1000 fills 0.2 of the range.
            float Duration = 0.8f;
            float Limit = -1f;
            Limit = Mathf.Max(Limit, (float)MasterData.MaxWeaponHP);
            Limit = Mathf.Max(Limit, (float)MasterData.MaxWeaponAttack);
            Limit = Mathf.Max(Limit, (float)MasterData.MaxWeaponDefense);
            Limit = Mathf.Max(Limit, (float)MasterData.MaxWeaponBreak);
            
            LTDescr tween;
            // Counts the text up from 0 over 0.8 s, flooring each frame's value; the completion
            // callback then writes the exact stored stat, so the last shown number always matches
            // it.
            tween = LeanTween.value(maxhpValue.gameObject, (System.Action<float>)((float value) => {
                maxhpValue.text = Mathf.FloorToInt(value).ToString();
            }), 0, weaponMaxhp, Duration);
            tween.onComplete = () => {
                maxhpValue.text = weaponMaxhp.ToString();
            };

            tween = LeanTween.value(attackValue.gameObject, (System.Action<float>)((float value) => {
                attackValue.text = Mathf.FloorToInt(value).ToString();
            }), 0, weaponAttack, Duration);
            tween.onComplete = () => {
                attackValue.text = weaponAttack.ToString();
            };

            tween = LeanTween.value(defenseValue.gameObject, (System.Action<float>)((float value) => {
                defenseValue.text = Mathf.FloorToInt(value).ToString();
            }), 0, weaponDefense, Duration);
            tween.onComplete = () => {
                defenseValue.text = weaponDefense.ToString();
            };

            tween = LeanTween.value(breakValue.gameObject, (System.Action<float>)((float value) => {
                breakValue.text = Mathf.FloorToInt(value).ToString();
            }), 0, weaponBreak, Duration);
            tween.onComplete = () => {
                breakValue.text = weaponBreak.ToString();
            };

            tween = LeanTween.value(maxhpGauge.gameObject, (System.Action<float>)((float value) => {
                SetGauge(maxhpGauge, value);
            }), 0.0f, weaponMaxhp / Limit, Duration);
            // Only the gauges ease out; the number tweens keep LeanTween's default easing.
            tween.setEase(LeanTweenType.easeOutSine);

            tween = LeanTween.value(attackGauge.gameObject, (System.Action<float>)((float value) => {
                SetGauge(attackGauge, value);
            }), 0.0f, weaponAttack / Limit, Duration);
            tween.setEase(LeanTweenType.easeOutSine);

            tween = LeanTween.value(defenseGauge.gameObject, (System.Action<float>)((float value) => {
                SetGauge(defenseGauge, value);
            }), 0.0f, weaponDefense / Limit, Duration);
            tween.setEase(LeanTweenType.easeOutSine);

            tween = LeanTween.value(breakGauge.gameObject, (System.Action<float>)((float value) => {
                SetGauge(breakGauge, value);
            }), 0.0f, weaponBreak / Limit, Duration);
            tween.setEase(LeanTweenType.easeOutSine);
        }

        /// <summary>
        /// Maps rate 0..1 to a width between 20 and 480, changing only x; e.g. rate 0.5 gives 20 +
        /// 460 × 0.5 = 250, and rate 0 still leaves 20.
        /// </summary>
        void SetGauge(RectTransform gaugeRect, float rate)
        {
            const float MIN_X = 20.0f;
            const float MAX_X = 480.0f;
            Vector2 size = gaugeRect.sizeDelta;
            size.x = MIN_X + ((MAX_X - MIN_X) * Mathf.Clamp01(rate));
            gaugeRect.sizeDelta = size;
        }

    }

}
