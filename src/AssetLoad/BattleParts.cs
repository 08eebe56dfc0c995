/*
 * Points the shared PartsLoader loading at the bundle named battle.
 */
using UnityEngine;

namespace AssetLoad
{
    public class BattleParts : PartsLoader
    {
        public BattleParts() : base()
        { }

        public override string FileName { get { return "battle"; } }
    }
}
