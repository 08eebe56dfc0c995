/*
 * Drives the magic circle behind the title. It reports when the animator has reached the Loop
 * state and can skip the opening straight to it. It also puts one glow texture and one effect
 * texture on both the top and bottom halves.
 */
using AssetLoad;

namespace TitleEngine.UI
{
    public class MagicCircle : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField]
        private UnityEngine.Animator animator;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.RawImage topGlow;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.RawImage topEffect;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.RawImage bottomGlow;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.RawImage bottomEffect;

        /// <summary>
        /// Only layer 0 is checked, so IsLoop stays false through the opening and turns true once
        /// Loop is playing.
        /// </summary>
        public bool IsLoop { get { return this.animator.GetCurrentAnimatorStateInfo(0).IsName("Loop"); } }

        /// <summary>
        /// Skips the opening straight to the Loop state.
        /// </summary>
        public void SkipOpen()
        {
            this.animator.Play("Loop", 0, 0f);
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void SetTexture(UnityEngine.Texture2D glowTex, UnityEngine.Texture2D effectTex)
        {
            this.topGlow.texture = glowTex;
            this.topEffect.texture = effectTex;

            this.bottomGlow.texture = glowTex;
            this.bottomEffect.texture = effectTex;
        }
    }
}
