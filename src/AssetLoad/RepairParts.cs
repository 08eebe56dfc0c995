/*
 * Loader bound to the "repair" bundle, with only inherited loads.
 */
namespace AssetLoad
{
    public class RepairParts : PartsLoader
    {
        public RepairParts() {}

        public override string FileName { get { return "repair"; } }
    }
}
