/*
 * Job picture panel whose animator is driven by an IsShow bool; SetPicture sets the stand texture
 * at native size.
 */
namespace JobStatus.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class Character : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private RawImage picture;

        public Animator Animator { get { return this.animator; } }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
            // On activation the animator jumps to the end of Hide (normalizedTime 1) and IsShow is
            // lowered, so the picture starts hidden instead of playing its exit.
            if (value)
            {
                // 初期化とかしときたかったので
                this.animator.Play("Hide", 0, 1f);
                this.SetShow(false);
            }
        }

        public void SetPicture(Texture2D tex)
        {
            this.picture.texture = tex;
            this.picture.SetNativeSize();
        }

        public void SetShow(bool value)
        {
            this.animator.SetBool("IsShow", value);
        }
    }
}
