/*
 * Skill panel: UpdateData sets the frame and label sprites and the job description, resets the
 * scroll view, and adds one Skill row per job skill under the grid. Clear removes the rows again.
 */
namespace JobStatus.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class JobSkill : MonoBehaviour
    {
        [SerializeField]
        private Prefab skillParts;

        [SerializeField]
        private Image flameImage;
        [SerializeField]
        private Image skillImage;
        [SerializeField]
        private Text description;

        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private UIGrid grid;

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void UpdateData()
        {
            StatusAsset asset = StatusManager.Asset;
            StatusData data = StatusManager.Data;

            this.flameImage.sprite = asset.StatusBaseSprite();
            this.skillImage.sprite = asset.SkillLabelSprite();
            this.skillImage.SetNativeSize();
            this.description.text = data.Job.description;

            // The scroll view is moved back to its origin and its panel's clip region is set to
            // the view's own width and height with no offset, so a new job's list starts
            // unscrolled.
            RectTransform rt = this.scrollView.GetComponent<RectTransform>();
            rt.anchoredPosition = Vector2.zero;
            UIPanel panel = this.scrollView.GetComponent<UIPanel>();
            Vector4 clipRegion = Vector4.zero;
            clipRegion.z = rt.rect.width;
            clipRegion.w = rt.rect.height;
            panel.baseClipRegion = clipRegion;
            panel.clipOffset = Vector2.zero;

            Transform grid = this.grid.transform;
            Skill skill = null;
            foreach (Model.JobSkill skillData in data.Job.job_skills)
            {
                GameObject go = this.skillParts.CloneAsChildren(grid, CloneMode.FollowParent);
                go.transform.localScale = Vector3.one;
                skill = go.GetComponent<Skill>();
                skill.SetData(skillData);
                // Every row gets a border, and the last one created has it removed afterwards, so
                // borders appear only between rows; with no skills nothing changes.
                skill.ShowBorder(true);
            }

            if (skill != null)
                skill.ShowBorder(false);

            this.grid.Reposition();
        }

        public void Clear()
        {
            Transform grid = this.grid.transform;
            // Destroy takes effect at the end of the frame, so the rows are still present for the
            // rest of this frame.
            foreach (Transform trf in grid)
                GameObject.Destroy(trf.gameObject);
        }
    }
}
