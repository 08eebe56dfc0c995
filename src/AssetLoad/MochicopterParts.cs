/*
 * Loader bound to the "mochicopter" bundle, with all loading inherited from PartsLoader.
 */
namespace AssetLoad
{
    using UnityEngine;
    using Nordatro;

    public class MochicopterParts : PartsLoader
    {
        public MochicopterParts() {}

        public override string FileName { get { return "mochicopter"; } }
    }
}
