/*
 * Gathers the inspector-assigned panels of the weapon status screen and exposes each one through a
 * read-only property that returns the field unchanged. The screen's one animator is driven through
 * three bool parameters and through AnimatorEnable, which freezes or restarts it. Re-enabling
 * always restarts the animator in the hidden state with IsShow off, so a caller shows the screen
 * by calling SetShow(true) afterwards.
 */
namespace WeaponStatus.UI
{
    using UnityEngine;

    /// <summary>
    /// The weapon status screen: every panel of it, and the animator that shows, zooms and opens the
    /// voice list ("IsShow", "IsZoom", "IsVoice").
    /// </summary>
    public class UICanvas : MonoBehaviour
    {
        [SerializeField]
        private GameObject receiver;
        [SerializeField]
        private Animator uiAnimator;

        [SerializeField]
        private Background background;
        [SerializeField]
        private Header header;
        [SerializeField]
        private Menu menu;
        [SerializeField]
        private Motion motion;
        [SerializeField]
        private Parameter parameter;
        [SerializeField]
        private Picture picture;
        [SerializeField]
        private Ridy ridy;
        [SerializeField]
        private Voice voice;
        [SerializeField]
        private WeaponNew weaponNew;
        [SerializeField]
        private MateriaList materiaList;
        [SerializeField]
        private MateriaSlot materiaSlot;
        [SerializeField]
        private Materia.UI.MateriaSort materiaSort;
        [SerializeField]
        private EquipMessage equipMessage;
        [SerializeField]
        private PopupMessage popupMessage;

        public GameObject Receiver { get { return this.receiver; } }
        public Animator UIAnimator { get { return this.uiAnimator; } }
        public Background BG { get { return this.background; } }
        public Header Header { get { return this.header; } }
        public Menu Menu { get { return this.menu; } }
        public Motion Motion { get { return this.motion; } }
        public Parameter Parameter { get { return this.parameter; } }
        public Picture Picture { get { return this.picture; } }
        public Ridy Ridy { get { return this.ridy; } }
        public Voice Voice { get { return this.voice; } }
        public WeaponNew WeaponNew { get { return this.weaponNew; } }
        public MateriaList MateriaList { get { return this.materiaList; } }
        public MateriaSlot MateriaSlot { get { return this.materiaSlot; } }
        public Materia.UI.MateriaSort MateriaSort { get { return this.materiaSort; } }
        public EquipMessage EquipMessage { get { return this.equipMessage; } }
        public PopupMessage PopupMessage { get { return this.popupMessage; } }

        public void AnimatorEnable(bool value)
        {
            // Disabling the animator freezes the panels while on standby.
            this.uiAnimator.enabled = value;
            if (value)
            {
                // Re-enabling plays the "Hide" state on layer 0 from its start, rather than
                // resuming the pose the animator was frozen in.
                this.uiAnimator.Play("Hide", 0, 0f);
                // IsShow is cleared too, so the parameter matches the hidden state just played;
                // disabling changes no parameter.
                this.SetShow(false);
            }
        }

        public void SetShow(bool value)
        {
            // Only the parameter changes here. What it shows depends on the controller's
            // transitions, and none run while AnimatorEnable(false) has the animator switched off.
            this.uiAnimator.SetBool("IsShow", value);
        }

        public void SetZoom(bool value)
        {
            // IsZoom and IsVoice are separate from IsShow, so setting one leaves the others as
            // they were.
            this.uiAnimator.SetBool("IsZoom", value);
        }

        public void SetVoice(bool value)
        {
            this.uiAnimator.SetBool("IsVoice", value);
        }
    }
}
