/*
 * Scrolling text panel for slot details. Setup sets the text and scrolls to the top, where 1 is
 * the top for vertical normalized position; Close sets the IsClose animator flag, and Update
 * deactivates the panel once the Hide state has fully played.
 */
namespace GachaEngine.UI
{
    using Nordatro.UI;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class SlotDetail : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private UIScrollRect scrollRect;
        [SerializeField] private UI.Text uiText;

        AnimatorStateInfo info;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(string contents)
        {
            uiText.text = contents;
            scrollRect.verticalNormalizedPosition = 1.0f;
        }

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1.0f <= info.normalizedTime) { SetActive(false); }
        }

        public void Close()
        {
            animator.SetBool("IsClose", true);
        }
    }
}
