/*
 * Loads and caches art for the chat screen: weapon pictures by weapon id, the textures of the
 * serial code popup, and one sprite per reward of a serial code result. Weapon pictures go through
 * a queue, and LoadUpdate must be called every frame to advance only the head load by one step, so
 * loads run one after another. Bundles still loading are kept in assets so Clear can dispose of
 * them. Clear also unloads every cached texture and reward sprite.
 */
namespace LogChatEngine
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;

    public class ChatAsset
    {
        /// <summary>
        /// Finished pictures by weapon id; GetTexture returns null for ids not yet loaded.
        /// </summary>
        private Dictionary<int, Texture2D> images = new Dictionary<int, Texture2D>();
        private Dictionary<int, AssetLoad.WeaponParts> assets = new Dictionary<int, AssetLoad.WeaponParts>();

        /// <summary>
        /// 間に割り込みが発生した時のために列にして逐次ロード.
        /// </summary>
        private Queue<IEnumerator> queue = new Queue<IEnumerator>();

        public void LoadUpdate()
        {
            if (0 < this.queue.Count)
            {
                // A load is dequeued on the call where it finishes, and the next one starts on the
                // following call.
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
        /// Because the queue runs loads one at a time, an id queued twice is already in images when
        /// its second load starts, and that load ends at once.
        /// </summary>
        private IEnumerator LoadAsset(int id)
        {
            // 読み込み済みなら抜ける.
            if (this.images.ContainsKey(id))
                yield break;

            var asset = new AssetLoad.WeaponParts(id);
            // The bundle is registered before loading so Clear can dispose of it if the load is
            // cut short.
            this.assets.Add(id, asset);

            IEnumerator load = asset.LoadBundle();
            while (load.MoveNext()) yield return null;

            this.images.Add(id, asset.LoadTexture("stand_s"));

            asset.Dispose();
            this.assets.Remove(id);
        }

        /// <summary>
        /// Spell (serial code) popup textures, by name.
        /// </summary>
        private Dictionary<string, Texture2D> spellParts = new Dictionary<string, Texture2D>();

        /// <summary>
        /// Sprites of the rewards of the last serial code, in the order of its rewards.
        /// </summary>
        public List<AssetLoad.ContentSprite> SpellContents { get; private set; } = new List<AssetLoad.ContentSprite>();

        public Texture2D SpellTitleSuccess { get { return this.SpellPart("title_spell_success"); } }

        public Texture2D SpellTitleError { get { return this.SpellPart("title_spell_error"); } }

        public Texture2D SpellEffectFlare { get { return this.SpellPart("effect_flare"); } }

        private Texture2D SpellPart(string name)
        {
            return this.spellParts.ContainsKey(name) ? this.spellParts[name] : null;
        }

        /// <summary>
        /// Loads the textures of the spell bundle.
        /// </summary>
        public IEnumerator LoadSpellParts()
        {
            var asset = new AssetLoad.SpellParts();

            var loadBundle = asset.LoadBundle();
            while (loadBundle.MoveNext()) yield return null;

            // After this enumerator ends, its Current is read as the loaded textures, each stored
            // under its own name; a later texture with the same name replaces the earlier one.
            var loadAsset = asset.LoadAllAssetAsync<Texture2D>();
            while (loadAsset.MoveNext()) yield return null;

            foreach (var texture in loadAsset.Current)
                this.spellParts[texture.name] = texture;

            asset.Dispose();
        }

        public void UnloadSpellParts()
        {
            foreach (var iter in this.spellParts) AssetLoad.Unloader.Texture(iter.Value);
            this.spellParts.Clear();
        }

        /// <summary>
        /// Loads a sprite for each reward of the serial code result (none when it failed).
        /// </summary>
        public IEnumerator LoadSpellContent(Model.UseSerialCodeResult result)
        {
            // The previous result's sprites are released first, so SpellContents holds only the
            // current result; a null reward list leaves it empty.
            this.UnloadSpellContent();

            if (result.received_serial_rewards == null)
                yield break;

            foreach (var reward in result.received_serial_rewards)
            {
                var content = new AssetLoad.ContentSprite(reward.type, reward.texture_id);
                // Added before loading so that UnloadSpellContent also releases a sprite whose
                // load was still running.
                this.SpellContents.Add(content);

                var load = content.Load();
                while (load.MoveNext()) yield return null;
            }
        }

        public void UnloadSpellContent()
        {
            foreach (var content in this.SpellContents) content.Unload();
            this.SpellContents.Clear();
        }

        public void Clear()
        {
            // Pending loads are dropped from the queue first, so LoadUpdate will not resume them
            // after their bundles are disposed below.
            this.queue.Clear();
            foreach (var iter in this.assets) iter.Value.Dispose();
            this.assets.Clear();
            foreach (var iter in this.images) AssetLoad.Unloader.Texture(iter.Value);
            this.images.Clear();
            this.UnloadSpellParts();
            this.UnloadSpellContent();
        }
    }
}
