/*
 * Header panel: UpdateData writes the job name from StatusData and the rarity icon from the shared
 * icon atlas, sized to the sprite.
 */
namespace JobStatus.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class Header : MonoBehaviour
    {
        [SerializeField]
        private Text jobName;
        [SerializeField]
        private Image rankIcon;

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void UpdateData()
        {
            StatusData data = StatusManager.Data;
            this.jobName.text = data.Job.name;
            this.rankIcon.sprite = Nordatro.UI.IconAtlas.JobRarityBigIcon(data.Job.rarity);
            this.rankIcon.SetNativeSize();
        }
    }
}
