namespace WeaponStatus.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// リディの解説: Ridy's face with the weapon's description, shown and hidden by its animator
    /// ("IsShow"; the "Hide" state ends the closing).
    /// </summary>
    public class Ridy : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private RawImage face;
        [SerializeField]
        private Text message;

        public Animator Animator { get { return this.animator; } }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void Setup(Texture faceTexture, string text)
        {
            this.face.texture = faceTexture;
            this.message.text = text;
        }

        public void ShowAnimator(bool value)
        {
            this.animator.SetBool("IsShow", value);
        }
    }
}
