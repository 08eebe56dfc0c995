/*
 * One skill-list row: it toggles its own GameObject and copies a weapon skill's name and
 * description into two texts.
 */
namespace WeaponStatus.UI
{
    using Model;
    using UnityEngine;
    using UnityEngine.UI;

    public class ParameterSkill : MonoBehaviour
    {
        [SerializeField] Text skillName = null;
        [SerializeField] Text skillDescription = null;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetSkill(WeaponSkill skill)
        {
            skillName.text = skill.name;
            skillDescription.text = skill.description;
        }

    }

}
