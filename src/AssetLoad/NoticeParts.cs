/*
 * Loader bound to the "notice" bundle, with only inherited loads.
 */
namespace AssetLoad
{
    using UnityEngine;
    using Nordatro;

    public class NoticeParts : PartsLoader
    {
        public NoticeParts() {}

        public override string FileName { get { return "notice"; } }
    }
}
