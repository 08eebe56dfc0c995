/*
 * Holds the story footer controls. Set shows or hides the skip button and passes next and previous
 * visibility to an animator through its IsNext and IsPrev bool parameters. The button handlers
 * forward Next, Prev or skip to the story manager.
 */
using Nordatro;
using Story.Task;
using UnityEngine;

namespace Story.UI
{
    public class Footer : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private GameObject skipButton; 

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void Set(bool isNext, bool isPrev, bool isSkip)
        {
            this.skipButton.SetActive(isSkip);
            this.Set(isNext, isPrev);
        }

        public void Set(bool isNext, bool isPrev)
        {
            // Parameters are written only while the animator is active and enabled, so calls made
            // while the footer is hidden leave the animator unchanged.
            if (animator.isActiveAndEnabled)
            {
                this.animator.SetBool("IsNext", isNext);
                this.animator.SetBool("IsPrev", isPrev);
            }
        }

        public void OnNext()
        {
            StoryManager.Instance.SendEvent(EventKey.Next);
        }

        public void OnPrev()
        {
            StoryManager.Instance.SendEvent(EventKey.Prev);
        }

        public void OnSKip()
        {
            StoryManager.Instance.Skip();
        }
    }
}
