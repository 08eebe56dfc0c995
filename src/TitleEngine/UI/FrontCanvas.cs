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

        public UserPolicy UserPolicy { get { return this.userPolicy; } }

        public void SetUserCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                this.userCode.text = string.Empty;
            }
            else
            {
                // The code is split into groups of three characters and shown comma-separated,
                // e.g. "123456789" becomes "ID:123,456,789"; a null or empty code clears the
                // label.
                var list = code.SubstringAtCount(3);
                this.userCode.text = "ID:" + string.Join(",", list.ToArray());
            }
        }

        public void SetAppVersion(string version)
        {
            // A null version leaves the previous text in place, unlike an empty string which
            // clears it.
            if (version == null) return;

            this.appVersion.text = version;
        }
    }
}
