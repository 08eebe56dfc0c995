/*
 * Root of the status UI: it exposes the input receiver, the canvas animator and the five panels to
 * the actions, and drives the canvas entrance and exit through an IsShow bool. Its back button
 * calls StatusManager.Close, which ConditionActive then treats as a close request.
 */
namespace JobStatus.UI
{
    using UnityEngine;

    public class UICanvas : MonoBehaviour
    {
        [SerializeField]
        private GameObject receiver;
        [SerializeField]
        private Animator uiAnimator;

        [SerializeField]
        private Background background;
        [SerializeField]
        private Character character;
        [SerializeField]
        private Header header;
        [SerializeField]
        private JobParameter parameter;
        [SerializeField]
        private JobSkill skill;

        public GameObject Receiver { get { return this.receiver; } }
        public Animator UIAnimator { get { return this.uiAnimator; } }
        public Background BG { get { return this.background; } }
        public Character Character { get { return this.character; } }
        public Header Header { get { return this.header; } }
        public JobParameter Parameter { get { return this.parameter; } }
        public JobSkill Skill { get { return this.skill; } }

        public void AnimatorEnable(bool value)
        {
            this.uiAnimator.enabled = value;
            // Enabling also restarts the animator at the start of Hide with IsShow lowered, so
            // each opening begins from the hidden state.
            if (value)
            {
                // 初期化とかしときたかったので
                this.uiAnimator.Play("Hide", 0, 0f);
                this.SetShow(false);
            }
        }

        public void SetShow(bool value)
        {
            this.uiAnimator.SetBool("IsShow", value);
        }

        public void OnBackButton()
        {
            StatusManager.Close();
        }
    }
}
