/*
 * Loader bound to the "guild" bundle, which uses only the loads it inherits from PartsLoader.
 */
namespace AssetLoad
{
    using UnityEngine;
    using Nordatro;

    public class GuildParts : PartsLoader
    {
        public GuildParts() {}

        public override string FileName { get { return "guild"; } }
    }
}
