namespace LogChatEngine
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;

    public class ChatAsset
    {
        /// <summary>
        /// Texture cache by weapon id; GetTexture returns null until the load for that id finishes.
        /// </summary>
        private Dictionary<int, Texture2D> images = new Dictionary<int, Texture2D>();
        /// <summary>
        /// Bundles still loading, kept so Clear can dispose them mid-load.
        /// </summary>
        private Dictionary<int, AssetLoad.WeaponParts> assets = new Dictionary<int, AssetLoad.WeaponParts>();

        /// <summary>
        /// 間に割り込みが発生した時のために列にして逐次ロード.
        /// </summary>
        private Queue<IEnumerator> queue = new Queue<IEnumerator>();

        public void LoadUpdate()
        {
            if (0 < this.queue.Count)
            {
                // Only the head load advances, one step per call.
                if (!this.queue.Peek().MoveNext())
                    this.queue.Dequeue();
            }
        }

        /// <summary>
        /// 武器下絵読み込み.
        /// </summary>
        /// <param name="id">武器id</param>
        public void LoadQueue(int id)
        {
            this.queue.Enqueue(this.LoadAsset(id));
        }

        /// <summary>
        /// 下絵を取得する.
        /// </summary>
        /// <param name="id">武器id</param>
        public Texture2D GetTexture(int id)
        {
            return this.images.ContainsKey(id) ?  this.images[id] : null;
        }

        /// <summary>
        /// A repeat request for a cached id ends at once, with no new load.
        /// </summary>
        private IEnumerator LoadAsset(int id)
        {
            // 読み込み済みなら抜ける.
            if (this.images.ContainsKey(id))
                yield break;

            var asset = new AssetLoad.WeaponParts(id);
            // Add throws if this id is already loading, such as when it is queued twice before
            // finishing.
            this.assets.Add(id, asset);

            IEnumerator load = asset.LoadBundle();
            while (load.MoveNext()) yield return null;

            this.images.Add(id, asset.LoadTexture("stand_s"));

            // The texture stays in images after the bundle wrapper is disposed.
            asset.Dispose();
            this.assets.Remove(id);
        }

        public void Clear()
        {
            // Queued loads are dropped first so none resumes after its bundle is disposed.
            this.queue.Clear();
            foreach (var iter in this.assets) iter.Value.Dispose();
            this.assets.Clear();
            foreach (var iter in this.images) AssetLoad.Unloader.Texture(iter.Value);
            this.images.Clear();
        }
    }
}
