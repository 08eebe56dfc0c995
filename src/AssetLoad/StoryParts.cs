/*
 * Loader bound to the "quest-story" bundle, with only inherited loads.
 */
namespace AssetLoad
{
    public class StoryParts : PartsLoader
    {
        public StoryParts() {}

        public override string FileName { get { return "quest-story"; } }
    }
}
