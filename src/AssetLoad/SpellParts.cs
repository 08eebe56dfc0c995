/*
 * Loader bound to the "spell" bundle, with only inherited loads.
 */
namespace AssetLoad
{
    using UnityEngine;
    using Nordatro;

    public class SpellParts : PartsLoader
    {
        public SpellParts() {}

        public override string FileName { get { return "spell"; } }
    }
}
