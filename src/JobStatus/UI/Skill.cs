/*
 * One row of the skill list: SetData writes a job skill's name and description, and ShowBorder
 * toggles the separator object the list uses between rows.
 */
namespace JobStatus.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class Skill : MonoBehaviour
    {
        /// <summary>
        /// スキル名.
        /// </summary>
        [SerializeField]
        private Text skillName;

        /// <summary>
        /// スキル説明.
        /// </summary>
        [SerializeField]
        private Text description;

        [SerializeField]
        private GameObject border;

        public void SetData(Model.JobSkill skill)
        {
            this.skillName.text = skill.name;
            this.description.text = skill.description;
        }

        public void ShowBorder(bool value)
        {
            this.border.SetActive(value);
        }
    }
}
