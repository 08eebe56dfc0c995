/*
 * Forwards input enable and disable requests to its CharacterCutinUI, and lets the cut-in be
 * skipped through its animator.
 */
using Global;
using UnityEngine;

namespace GuildEngine
{
    public class CutinCharacter : MonoBehaviour
    {
        [SerializeField] private CharacterCutinUI cutin;
        [SerializeField] private Animator animator;

        public void ReceiverEnable()
        {
            cutin.ReceiverEnable(true);
        }

        public void ReceiverDisable()
        {
            cutin.ReceiverEnable(false);
        }

        /// <summary>
        /// Play switches the animator to the MaryFadeout state at once instead of waiting for the
        /// current state to end.
        /// </summary>
        public void Skip()
        {
            this.animator.Play("MaryFadeout");
        }
    }
}
