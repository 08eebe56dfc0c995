/*
 * Greys out or restores a fixed set of menu buttons, and separately the waiting-member button. It
 * does this by setting each button's SetTaboo flag and tinting its Image gray or white. Each
 * button must carry an Image component.
 */
namespace GuildEngine
{
    using Global.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildMenu : MonoBehaviour
    {
        [SerializeField]
        private ButtonEvent[] grayouts;
        [SerializeField]
        private ButtonEvent watingMemberButton;

        public void SetupGrayouts()
        {
            foreach (ButtonEvent event2 in this.grayouts)
            {
                event2.SetTaboo(true);
                event2.GetComponent<Image>().color = Color.gray;
            }
        }

        public void RemoveGrayouts()
        {
            foreach (ButtonEvent event2 in this.grayouts)
            {
                event2.SetTaboo(false);
                event2.GetComponent<Image>().color = Color.white;
            }
        }

        /// <summary>
        /// true clears the taboo flag and tints white. false sets the flag and tints gray.
        /// </summary>
        public void WaitingMemberButtonEnable(bool value)
        {
            this.watingMemberButton.SetTaboo(!value);
            this.watingMemberButton.GetComponent<Image>().color = value ? Color.white : Color.gray;
        }
    }
}
