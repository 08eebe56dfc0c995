/*
 * Runs a welcome sequence as a coroutine. It shows the object, waits for the animator's Show state
 * to finish, and plays a voice line chosen by whether the dock is full. It then plays Hide and
 * waits for that to end. OnSkip and OnBashful set a flag that the voice loop polls to stop the
 * line early.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace Hospital.UI
{
    public class WelcomeEffect : MonoBehaviour
    {
        [SerializeField]
        private Animator animator = null;
        [SerializeField]
        private RawImage character = null;

        private bool skip;


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public IEnumerator Show()
        {
            SetActive(true);

            character.texture = HospitalManager.Asset.WelcomeCran;
            character.SetNativeSize();

            AnimatorStateInfo info;
            // Yields before reading the state so the animator has a frame to enter Show; the loop
            // exits only once Show's normalized time passes 1.
            do
            {
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo(0);
            } while (!info.IsName("Show") || info.normalizedTime <= 1f);

            ISoundPlayer sound = null;
            if (HospitalManager.Data.DockFull)
                sound = MenuVoice.Play("full_repair");
            else
                sound = MenuVoice.Play("menu_repair");

            // Reset here, so skip presses made during the Show animation are dropped and only
            // those during the voice line count.
            skip = false;
            // A null sound from MenuVoice.Play skips straight to the Hide animation.
            while (sound != null && sound.IsActive)
            {
                if (skip)
                {
                    sound.Stop(0.5f);
                    break;
                }
                yield return null;
            }

            animator.Play("Hide");
            do
            {
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo(0);
            } while (!info.IsName("Hide") || info.normalizedTime < 1f);
        }

        public void OnSkip()
        {
            skip = true;
        }

        /// <summary>
        /// The texture is swapped only on the first press; once skip is set, later presses change
        /// nothing visible.
        /// </summary>
        public void OnBashful()
        {
            if (!skip)
            {
                character.texture = HospitalManager.Asset.BashfulCran;
                character.SetNativeSize();
            }

            OnSkip();
        }
    }
}
