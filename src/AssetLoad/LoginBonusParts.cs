/*
 * Loader bound to the "login-bonus" bundle, which uses only the inherited PartsLoader loads.
 */
namespace AssetLoad
{
    public class LoginBonusParts : PartsLoader
    {
        // 非同期とキャストを省略したタイプ

        public LoginBonusParts() {}

        /// <summary> AssetBundle ファイル名</summary>
        public override string FileName { get { return "login-bonus"; } }
    }
}
