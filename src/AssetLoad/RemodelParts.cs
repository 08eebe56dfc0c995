/*
 * Loader bound to the "remodel" bundle, with only inherited loads.
 */
namespace AssetLoad
{
    public class RemodelParts : PartsLoader
    {
        public RemodelParts() {}

        public override string FileName { get { return "remodel"; } }
    }
}
