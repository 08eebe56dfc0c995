/*
 * Controls the Blaze cutscene: it toggles the object, plays the Blaze voice, and reports whether
 * the Animator's layer-0 clip is still playing.
 */
using UnityEngine;

namespace BattleEngine.UI
{
    /// <summary>
    /// カットシーン(Blaze)
    /// </summary>
    public class CutsceneBlaze : MonoBehaviour
    {
        [SerializeField] Animator animator;

        /// <summary>
        /// オブジェクト表示
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void PlayBlazeVoice()
        {
            int TO_WHOM = 9000;
            // The voice id is passed unchanged to the sound controller together with the TO_WHOM
            // value.
            Nordatro.SoundController.PlayVoice(TO_WHOM, 18);
        }

        /// <summary>状態確認</summary>
        public bool IsPlaying()
        {
            // An inactive object counts as not playing, even if its Animator was left mid-clip.
            if (!gameObject.activeSelf) { return false; }
            // With no layers there is no layer 0 to read, so the method returns false before
            // querying it.
            if (animator.layerCount == 0) { return false; }

            // True while the current state on layer 0 is short of one full pass; for example, 0.6
            // means 60 percent played.
            return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
        }
    }
}
