/*
 * Puts the status screen into its waiting state. It hides the camera, canvas, background and every
 * panel, disables the canvas animator, destroys the skill rows and releases the job data and
 * loaded assets. It then polls IsActive each frame and ends as soon as StatusManager.Show raises
 * it.
 */
namespace JobStatus.Task
{
    /// <summary>
    /// ステータス画面の開始を待つアクション.
    /// </summary>
    public class ActionStandby : CustomAcrionTask
    {
        protected override string info { get { return "Standby"; } }

        protected override void OnExecute()
        {
            var owner = StatusManager.Instance;
            owner.SetActive(false);
            StatusManager.UI.AnimatorEnable(false);
            StatusManager.UI.BG.SetActive(false);
            StatusManager.UI.Character.SetActive(false);
            StatusManager.UI.Header.SetActive(false);
            StatusManager.UI.Parameter.SetActive(false);
            StatusManager.UI.Skill.SetActive(false);
            StatusManager.UI.Skill.Clear();
            StatusManager.Data.Clear();
            StatusManager.Asset.Clear();
        }

        protected override void OnUpdate()
        {
            if (StatusManager.IsActive)
                this.EndAction();
        }
    }
}
