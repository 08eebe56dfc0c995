/*
 * Names an effect bundle as effect- plus the id, unpadded when given as an int, and exposes that
 * id; the loading itself comes from PartsLoader.
 */
using UnityEngine;

namespace AssetLoad
{
    public class EffectAnimation : PartsLoader
    {
        public const string Small = "effect_s";
        public const string Medium = "effect_m";
        public const string Large = "effect_l";
        public const string Blaze = "effect_special";

        string assetId;

        public EffectAnimation(string id) : base() { assetId = id; }
        public EffectAnimation(int id) : base() { assetId = id.ToString(); }

        public string AssetId { get { return assetId; } }

        public override string FileName { get { return "effect-" + assetId; } }
    }
}
