/*
 * Loader bound to the "mini-mission" bundle, with all loading inherited from PartsLoader.
 */
namespace AssetLoad
{
    public class MiniMissionParts : PartsLoader
    {
        public MiniMissionParts() {}

        /// <summary> AssetBundle ファイル名</summary>
        public override string FileName { get { return "mini-mission"; } }
    }
}
