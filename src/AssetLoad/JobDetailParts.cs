/*
 * Loader for the "job-detail" bundle. LoadAtlas reads its "StatusSprites" atlas data
 * synchronously.
 */
namespace AssetLoad
{
    using UnityEngine;
    using Nordatro;

    public class JobDetailParts : PartsLoader
    {
        public JobDetailParts() {}

        public override string FileName { get { return "job-detail"; } }

        public AtlasData LoadAtlas()
        {
            return this.LoadAtlasData("StatusSprites");
        }
    }
}
