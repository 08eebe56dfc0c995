/*
 * Loader for the fixed bundle "gacha-anim". LoadGachaEffect logs and asynchronously loads
 * GameObject "gacha_{drop}_{color}"; for example, drop 4 and color 2 give "gacha_4_2".
 */
namespace AssetLoad
{
    using System.Collections.Generic;
    using UnityEngine;

    public class GachaEffect : PartsLoader
    {
        public GachaEffect() {}

        public override string FileName { get { return "gacha-anim"; } }

        // helper

        public IEnumerator<GameObject> LoadGachaEffect(int dropId, int colorId)
        {
            var obj = string.Format("gacha_{0}_{1}", dropId, colorId);
            Debug.LogFormat("Draw Anim {0}", obj);
            return this.LoadObjectAsync(obj);
        }
    }
}
