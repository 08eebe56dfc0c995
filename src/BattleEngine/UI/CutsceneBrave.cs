/*
 * Controls the Brave battle-start cutscene: it toggles the object, plays the start voice and then
 * notifies an optional listener, and reports whether the Animator's layer-0 clip is still playing.
 */
using UnityEngine;

namespace BattleEngine.UI
{
    /// <summary>
    /// カットシーン(Brave)
    /// </summary>
    public class CutsceneBrave : MonoBehaviour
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

        /// <summary> バトル開始ボイスの再生 </summary>
        public void PlayBraveVoice()
        {
            int TO_WHOM = 9000;
            // The voice starts before the callback, so a listener sees the voice already
            // requested.
            Nordatro.SoundController.PlayVoice(TO_WHOM, 1);

            // With no listener set, only the voice plays.
            if (null != PlayVoiceCall)
            {
                PlayVoiceCall();
            }
        }

        /// <summary>状態確認</summary>
        public bool IsPlaying()
        {
            if (!gameObject.activeSelf) { return false; }
            // An Animator with no layers has no state to query, so the method returns false rather
            // than reading layer 0.
            if (animator.layerCount == 0) { return false; }

            // normalizedTime below 1 means the first pass of the current state is not finished.
            return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
        }
    }
}
