/*
 * Loads the enemy motion object for one id: id 8 opens the bundle enemy-npc-motion-8 and reads
 * enemy_npc_motion_8 from it, either synchronously or through PartsLoader's async enumerator.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
    public class EnemyMotion : PartsLoader
    {
        string assetId;

        public EnemyMotion(int id) : base() { assetId = id.ToString(); }

        public override string FileName { get { return "enemy-npc-motion-" + assetId; } }

        public GameObject LoadMotion()
        {
            var name = "enemy_npc_motion_" + assetId;
            return LoadObject(name);
        }

        public IEnumerator<GameObject> LoadMotionAsync()
        {
            var name = "enemy_npc_motion_" + assetId;
            return LoadObjectAsync(name);
        }
    }
}
