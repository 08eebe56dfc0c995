namespace TitleEngine.UI
{
    public class GameLogo : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField]
        private UnityEngine.Animator animator;

        private int assetId;

        /// <summary>
        /// True once layer 0's current state has played through at least once (normalizedTime
        /// reaches 1).
        /// </summary>
        public bool IsShowed { get { return 1f <= this.animator.GetCurrentAnimatorStateInfo(0).normalizedTime; } }

        /// <summary>
        /// Jumps the current state to its end, so IsShowed turns true.
        /// </summary>
        public void SkipLogo()
        {
            this.animator.Play(this.animator.GetCurrentAnimatorStateInfo(0).shortNameHash, 0, 1f);
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        /// <summary>
        /// Only stores the id; PlayVoice plays the title call (audio 2) of whatever was set last, or 0 if never set.
        /// </summary>
        public void SetVoice(int voiceAssetId)
        {
            this.assetId = voiceAssetId;
        }

        public void PlayVoice()
        {
            Nordatro.SoundController.PlayVoice(this.assetId, 2);
        }
    }
}
