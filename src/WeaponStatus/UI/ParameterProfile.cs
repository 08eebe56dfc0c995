/*
 * Fills a weapon profile panel with the weapon arts (blaze) name, cost and description, the
 * character profile texts and a list of skill rows. SetWeapon blanks the arts level texts before
 * calling UpdateWeapon, while SetUserWeapon fills them from the owned weapon. UpdateWeapon grows
 * the row list by cloning a row when the weapon has more skills than rows, never shrinking it,
 * then hides surplus rows and resets the scroll content position to zero.
 */
namespace WeaponStatus.UI
{
    using Nordatro;
    using Model;
    using UnityEngine;
    using UnityEngine.UI;
    using Nordatro.UI;

    public class ParameterProfile : MonoBehaviour
    {
        [SerializeField] Text blazeCost = null;
        [SerializeField] Text blazeName = null;
        [SerializeField] Text blazeLeve = null;
        [SerializeField] Text blazeMax = null;
        [SerializeField] Text blazeDescription = null;

        [Space(10)]
        [SerializeField] Text ageText = null;
        [SerializeField] Text heightText = null;
        [SerializeField] Text weightText = null;
        [SerializeField] Text visualText = null;
        [SerializeField] Text favouriteText = null;
        [SerializeField] Text unfavouriteText = null;
        [SerializeField] Text voiceText = null;

        [Space(10)]
        [SerializeField] UIScrollRect scrollRect = null;
        [SerializeField] RectTransform skillParent = null;
        [SerializeField] System.Collections.Generic.List<ParameterSkill> skills = null;

        public void SetUserWeapon(UserWeapon userWeapon)
        {
            if (userWeapon != null) {
                // Level and cap go to separate texts, e.g. "Lv.3" and "/10".
                blazeLeve.text = $"Lv.{userWeapon.weapon_arts_level}";
                blazeMax.text = $"/{userWeapon.max_weapon_arts_level}";
            }
        }

        public void SetWeapon(Weapon weapon)
        {
            blazeLeve.text = string.Empty;
            blazeMax.text = string.Empty;
            UpdateWeapon(weapon);
        }

        public void UpdateWeapon(Weapon weapon)
        {
            blazeName.text = weapon.weapon_arts_suffix;
            blazeCost.text = weapon.weapon_arts.cost.ToString();
            blazeDescription.text = weapon.weapon_arts.description;
            ageText.text = weapon.age;
            heightText.text = weapon.height;
            weightText.text = weapon.weight;
            visualText.text = weapon.three_size;
            favouriteText.text = weapon.like;
            unfavouriteText.text = weapon.dislike;
            voiceText.text = weapon.cv;
            int skillSize = weapon.weapon_skills.Length;
            int instanceCount = Mathf.Max(0, skillSize - skills.Count);
            for (int i=0; i<instanceCount; ++i) {
                // Clones the row at index 1, so the serialized list must hold at least two rows
                // before it can grow; e.g. 5 skills with 3 rows makes 2 clones.
                GameObject go = Instantiate(skills[1].gameObject);
                RectTransform trans = go.GetComponent<RectTransform>();
                // Appends the clone after the existing rows and resets its position and scale
                // relative to the new parent.
                trans.SetParent(skillParent);
                trans.SetAsLastSibling();
                trans.anchoredPosition3D = Vector3.zero;
                trans.localScale = Vector3.one;
                skills.Add(go.GetComponent<ParameterSkill>());
            }
            // Rows past the skill count are hidden rather than destroyed, so later weapons with
            // more skills reuse them.
            for (int i=0; i<skills.Count; ++i) {
                if (i < skillSize) {
                    skills[i].SetActive(true);
                    skills[i].SetSkill(weapon.weapon_skills[i]);
                } else {
                    skills[i].SetActive(false);
                }
            }
            scrollRect.content.anchoredPosition = Vector2.zero;
        }

    }

}
