/*
 * Loader bound to the "spell-publish" bundle, with only inherited loads.
 */
namespace AssetLoad
{
    public class SpellPublishParts : PartsLoader
    {
        public SpellPublishParts() {}

        public override string FileName { get { return "spell-publish"; } }
    }
}
