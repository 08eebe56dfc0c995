/*
 * Controls the Blazing Finish cutscene: it toggles the object, plays its start voice, and reports
 * whether the Animator's layer-0 clip is still playing.
 */
using UnityEngine;

namespace BattleEngine.UI
{
    /// <summary>
    /// カットシーン(BlazingFinish)
    /// </summary>
    public class CutsceneBlazingFinish : MonoBehaviour
    {
        [SerializeField] Animator animator;

        /// <summary>
        /// オブジェクト表示
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// 開始ボイス再生
        /// </summary>
        private void PlayVoice()
        {
            int TO_WHOM = 9000;
            // Differs from the other cutscenes only in this voice id; the method is private and
            // takes no input.
            Nordatro.SoundController.PlayVoice(TO_WHOM, 23);
        }

        /// <summary>状態確認</summary>
        public bool IsPlaying()
        {
            // An inactive object reports false at once, whatever state its Animator is in.
            if (!gameObject.activeSelf) { return false; }
            if (animator.layerCount == 0) { return false; }

            // Returns true until the current layer-0 state reaches normalizedTime 1, which is the
            // end of its first pass.
            return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
        }
    }
}
