/*
 * Pairs an asset id with whether it refers to a weapon or a partner; both public fields are set by
 * the constructor.
 */
using UnityEngine;
using Nordatro;
using UnityEngine.UI;

namespace ChatEngine
{
    public class AssetQueue
    {
        public enum AssetType
        {
            Weapon,
            Partner,
        }

        public AssetType type;
        public int id;

        public AssetQueue(AssetType type, int id)
        {
            this.type = type;
            this.id = id;
        }
    }
}
