/*
 * Holds the title's front overlay. It hands out the user policy, splash, takeover and password
 * panels, and fills the user code and app version labels. ActiveReceiver switches the touch
 * catcher that the takeover panels sit over on or off.
 */
namespace TitleEngine.UI
{
    public class FrontCanvas : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text userCode;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text appVersion;

        [UnityEngine.SerializeField]
        private UserPolicy userPolicy;

        [UnityEngine.SerializeField]
        private SplashScreen splash;

        [UnityEngine.SerializeField]
        private Takeover takeover;

        [UnityEngine.SerializeField]
        private Password password;

        /// <summary>
        /// Catches touches over the title while the takeover panels are open.
        /// </summary>
        [UnityEngine.SerializeField]
        private Nordatro.TouchReceiver receiver;

        public UserPolicy UserPolicy { get { return this.userPolicy; } }

        public SplashScreen Splash { get { return this.splash; } }

        public Takeover Takeover { get { return this.takeover; } }

        public Password Password { get { return this.password; } }

        public void ActiveReceiver(bool value)
        {
            this.receiver.SetActive(value);
        }

        public void SetUserCode(string code)
        {
            // A null or empty code clears the label instead of showing a bare prefix.
            if (string.IsNullOrEmpty(code))
            {
                this.userCode.text = string.Empty;
            }
            else
            {
                // The code is split by SubstringAtCount, and the pieces are shown comma-joined
                // after the ID: prefix.
                var list = code.SubstringAtCount(3);
                this.userCode.text = "ID:" + string.Join(",", list.ToArray());
            }
        }

        public void SetAppVersion(string version)
        {
            // A null version leaves the label as it was, while an empty string still clears it.
            if (version == null) return;

            this.appVersion.text = version;
        }
    }
}
