/*
 * Background panel: SetMaterial shows a loaded material on a RawImage at its texture's native size
 * and restarts the Show animation, and SetHide flags the animator to play Hide.
 */
namespace JobStatus.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class Background : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private RawImage imageBG;

        public Animator Animator { get { return this.animator; } }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void SetHide()
        {
            this.animator.SetBool("IsHide", true);
        }

        public void SetMaterial(Material material)
        {
            this.imageBG.material = material;
            this.imageBG.texture = material.GetLuminanceTex();
            this.imageBG.SetNativeSize();
            if (this.animator.isActiveAndEnabled)
            {
                // Show is replayed from its start and IsHide is reset, so a background left hidden
                // by a previous close comes in again.
                this.animator.Play("Show", 0, 0f);
                this.animator.SetBool("IsHide", false);
            }
        }
    }
}
