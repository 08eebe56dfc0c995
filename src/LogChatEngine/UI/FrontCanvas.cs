/*
 * Inspector-wired holder for the overlay dialogs above the chat: a receiver object plus the spell
 * confirm, clip, alert, spell success and spell failure panels. It only exposes them read-only;
 * tasks and balloons reach them through ChatManager.Front, for example ActionInit hides the
 * receiver and spell confirm and ChatMessage opens ClipConfirm.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LogChatEngine.UI
{
    public class FrontCanvas : MonoBehaviour
    {
        [SerializeField] private GameObject   receiver;
        [SerializeField] private SpellConfirm spellConfirm;
        [SerializeField] private ClipConfirm  clipConfirm;
        [SerializeField] private AlertConfirm alertConfirm;
        [SerializeField] private SpellSuccess spellSuccess;
        [SerializeField] private SpellFailure spellFailure;

        public GameObject Receiver          { get { return receiver; } }

        public SpellConfirm SpellConfirm    { get { return spellConfirm; } }
        
        public ClipConfirm ClipConfirm      { get { return clipConfirm; } }

        public AlertConfirm AlertConfirm    { get { return alertConfirm; } }

        public SpellSuccess SpellSuccess    { get { return spellSuccess; } }

        public SpellFailure SpellFailure    { get { return spellFailure; } }
    }
}
