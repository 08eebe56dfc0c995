/*
 * Controls the Ready cutscene: it toggles the object, plays the READY voice and then notifies an
 * optional listener, and reports whether the Animator's layer-0 clip is still playing.
 */
using UnityEngine;

namespace BattleEngine.UI
{
    /// <summary>
    /// カットシーン(Ready)
    /// </summary>
    public class CutsceneReady : MonoBehaviour
    {
        [SerializeField] Animator animator;

        /// <summary>音声を再生するタイミングで通知を受けるコールバック。</summary>
        public System.Action PlayVoiceCall { get; set; }

        /// <summary>
        /// オブジェクト表示
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary> READYボイスの再生 </summary>
        public void PlayReadyVoice()
        {
            int TO_WHOM = 9000;
            // The voice is requested first; the listener is told afterwards.
            Nordatro.SoundController.PlayVoice(TO_WHOM, 17);

            // With no listener set, the method only plays the voice.
            if (null != PlayVoiceCall)
            {
                PlayVoiceCall();
            }
        }

        /// <summary>状態確認</summary>
        public bool IsPlaying()
        {
            if (!gameObject.activeSelf) { return false; }
            // With no Animator layers there is nothing to read, so the method returns false.
            if (animator.layerCount == 0) { return false; }

            // For example, normalizedTime 0.99 returns true and 1.0 returns false.
            return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
        }
    }
}
