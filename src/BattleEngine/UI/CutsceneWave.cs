/*
 * Shows the wave intro: SetWaveCount stores the wave number and loads its label image,
 * PlayWaveVoice picks a voice from that number and notifies an optional listener, and IsPlaying
 * reports whether the Animator's layer-0 clip is still running. SetWaveCount has to come before
 * PlayWaveVoice, because the voice depends on the stored round.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
    /// <summary>
    /// カットシーン(Wave)
    /// </summary>
    public class CutsceneWave : MonoBehaviour
    {
        [SerializeField] Animator animator;

        [SerializeField] Image waveImage;

        /// <summary>
        /// Set only by SetWaveCount; it stays 0 until then, which selects voice 15.
        /// </summary>
        private int round;

        /// <summary>音声を再生するタイミングで通知を受けるコールバック。</summary>
        public System.Action PlayVoiceCall { get; set; }

        /// <summary>
        /// オブジェクト表示
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetWaveCount(int count)
        {
            round = count;
            waveImage.sprite = BattleManager.Asset.LoadWaveLabel(count);
            // Resizes the image to the loaded sprite, so labels of different widths are shown at
            // their own size.
            waveImage.SetNativeSize();
        }

        public void PlayWaveVoice()
        {
            // Wave 0 uses voice 15, and any other wave uses round plus 1; for example, wave 1
            // gives voice 2 and wave 3 gives voice 4.
            int voice = (round == 0) ? 15 : 1 + round;
            int TO_WHOM = 9000;
            Nordatro.SoundController.PlayVoice(TO_WHOM, voice);

            // The listener, if one is set, is called after the voice has been requested.
            if (null != PlayVoiceCall)
            {
                PlayVoiceCall();
            }
        }

        /// <summary>状態確認</summary>
        public bool IsPlaying()
        {
            if (!gameObject.activeSelf) { return false; }
            // An Animator with no layers reports not playing instead of reading layer 0.
            if (animator.layerCount == 0) { return false; }

            return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
        }
    }
}
