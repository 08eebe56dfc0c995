/*
 * Drives the time-up overlay in two stages. SetAlert raises the Animator's IsAlert flag once and
 * starts an alert loop that Update advances one step per frame. ShowTimeup stops the loop,
 * switches the Animator from alert to time-up, waits until the "Timeup" clip has played through,
 * then waits for the loop to finish. Reset clears both Animator flags so a later SetAlert can
 * start the alert again.
 */
using System.Collections;
using UnityEngine;
using Nordatro;
using Sound = Nordatro.Sound;
using Nordatro.Sound;

namespace BattleEngine.UI
{
    /// <summary>
    /// カットシーン(Timeup)
    /// </summary>
    public class CutsceneTimeup : MonoBehaviour
    {
        [SerializeField] Animator animator;

        private IEnumerator loopAlert;
        /// <summary>
        /// Checked by LoopAlert on every step; it is cleared in SetAlert before the iterator is
        /// created, so a new loop never starts already stopped.
        /// </summary>
        private bool stopLoopAlert;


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
        }

        /// <summary>状態リセット</summary>
        public void Reset()
        {
            // Clearing IsAlert here is what re-arms SetAlert, whose guard reads this flag.
            animator.SetBool("IsAlert", false);
            animator.SetBool("IsTimeup", false);
        }

        /// <summary>警報を表示</summary>
        public void SetAlert()
        {
            // The Animator flag acts as a one-shot guard, so calling this every frame starts at
            // most one loop until Reset or ShowTimeup clears it.
            if (animator.GetBool("IsAlert") == false)
            {
                animator.SetBool("IsAlert", true);
                stopLoopAlert = false;
                loopAlert = LoopAlert();
            }
        }

        /// <summary>アニメーションを開始</summary>
        public IEnumerator ShowTimeup()
        {
            //停止
            stopLoopAlert = true;
            // The flags are switched after the stop request; the loop ends on its next Update
            // step.
            animator.SetBool("IsAlert", false);
            animator.SetBool("IsTimeup", true);

            while (true)
            {
                AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
                // Both checks are needed: the state must be "Timeup" and must have played at least
                // one full pass.
                if (state.IsName("Timeup") && 1f <= state.normalizedTime) { break; }

                yield return null;
            }

            //再生終了待ち
            while (loopAlert != null) { yield return null; }
        }

        /// <summary> タイムアップ時SE </summary>
        public void CallTimeupSE()
        {
            // A single sound effect; it is not tracked and cannot be stopped from here.
            SoundController.PlaySE(Sound.SE.GachaOpen);
        }

        private IEnumerator LoopAlert()
        {
            ISoundPlayer alertSound = null;

            while (!stopLoopAlert)
            {
                if (alertSound == null)
                {
                    // A new alert is requested only once the previous one has ended and its end
                    // callback has cleared alertSound, which repeats it back to back.
                    alertSound = SoundController.PlaySE(Sound.SE.Alert, _ =>
                    {
                    }, _ =>
                    {
                        alertSound = null;
                    });
                }

                yield return null;
            }

            // Stops any alert still sounding and clears loopAlert, which lets ShowTimeup finish.
            if (alertSound != null) { alertSound.Stop(); alertSound = null; }
            loopAlert = null;
        }
    }
}
