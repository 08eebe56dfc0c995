/*
 * Runs the burn-up sequence: Setup picks a damaged or standing weapon image, CallVoice and
 * CallAlert start the weapon voice and a repeating alert, and ShowBurnup waits for all three to
 * end. The alert is a hand-stepped iterator advanced by Update, so it only runs while the object
 * is active. ShowBurnup plays the "Show" clip to its end, clears IsShow, waits until the voice
 * handle is cleared, then raises stopLoopAlert and waits for the alert loop to wind down. If
 * CallVoice or CallAlert was never called, the matching wait finishes at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Sound = Nordatro.Sound;
using Nordatro.Sound;

namespace BattleEngine.UI
{
    /// <summary>
    /// カットシーン(Burnup/Death)
    /// </summary>
    public class CutsceneBurnup : MonoBehaviour
    {
        [SerializeField] Animator animator;
        [SerializeField] RawImage girl;
        /// <summary>
        /// Serialized, but LoopAlert resets it to false on its first step and ShowBurnup sets it to
        /// true; no other code shown reads it.
        /// </summary>
        [SerializeField] bool stopLoopAlert;

        private int weaponId;
        /// <summary>
        /// Handle of the weapon voice; the voice's end callback sets it back to null, and
        /// ShowBurnup polls that.
        /// </summary>
        private ISoundPlayer sound;
        private IEnumerator loopAlert;


        /// <summary>使用可能？</summary>
        public bool IsActive { get { return gameObject.activeSelf; } }


        public void Update()
        {
            if (loopAlert != null)
            {
                if (loopAlert.MoveNext() == false) { loopAlert = null; }
            }
        }

        /// <summary>オブジェクト表示</summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            // Any voice still sounding is cut both when showing and when hiding.
            if (sound != null) { sound.Stop(); sound = null; }
        }

        /// <summary>状態を設定</summary>
        public void Setup(int weaponId, bool isBreak)
        {
            this.weaponId = weaponId;
            // isBreak true selects the damaged image, false the standing one; SetNativeSize then
            // resizes the RawImage to that texture.
            if (isBreak)
            {
                girl.texture = BattleManager.Asset.WeaponDamageLL(weaponId);
            }
            else
            {
                girl.texture = BattleManager.Asset.WeaponStandLL(weaponId);
            }
            girl.SetNativeSize();
        }

        /// <summary>装備武器の音声を再生</summary>
        public void CallVoice()
        {
            // The last callback clears sound, which is what releases ShowBurnup's wait for the
            // voice.
            sound = WeaponVoice.PlayOverlap(weaponId, 21, false, null, _ =>
            {
                sound = null;
            });
        }

        /// <summary>警報の再生</summary>
        public void CallAlert()
        {
            // Creating the iterator runs none of its body; the first step happens on the next
            // Update.
            loopAlert = LoopAlert();
        }

        /// <summary>アニメーションを開始</summary>
        public IEnumerator ShowBurnup()
        {
            animator.SetBool("IsShow", true);

            while (true)
            {
                AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
                if (state.IsName("Show") && 1f <= state.normalizedTime) { break; }

                yield return null;
            }

            // Clearing IsShow right after the clip ends lets the Animator leave "Show" while the
            // voice and the alert finish.
            animator.SetBool("IsShow", false);

            //ボイス再生終了
            while (sound != null) { yield return null; }

            //警報停止
            stopLoopAlert = true;

            //再生終了待ち
            while (loopAlert != null) { yield return null; }
        }

        private IEnumerator LoopAlert()
        {
            // Because iterator bodies run lazily, this reset happens on the first Update after
            // CallAlert, not inside CallAlert.
            stopLoopAlert = false;
            ISoundPlayer alertSound = null;

            while (!stopLoopAlert)
            {
                if (alertSound == null)
                {
                    // A new alert starts only after the last one has ended and its end callback
                    // has cleared alertSound, so the alert repeats back to back until it is
                    // stopped.
                    alertSound = SoundController.PlaySE(Sound.SE.Alert, _ =>
                    {
                    }, _ =>
                    {
                        alertSound = null;
                    });
                }

                yield return null;
            }

            // Cuts any alert still sounding and clears loopAlert, which ends ShowBurnup's last
            // wait.
            if (alertSound != null) { alertSound.Stop(); alertSound = null; }
            loopAlert = null;
        }
    }
}
