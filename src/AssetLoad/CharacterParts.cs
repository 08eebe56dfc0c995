/*
 * Loads character textures from the bundle character- plus the id. An int id is padded to four
 * digits, so 12 gives character-0012, and a string id is used as given. In both the sync and async
 * paths, each texture is stored as a text asset, converted with CreateTexture and then unloaded.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssetLoad
{
    public class CharacterParts : PartsLoader
    {
        string assetId;

        public CharacterParts(string id) : base() { assetId = id; }
        public CharacterParts(int id) : base() { assetId = id.ToString("D4"); }

        public override string FileName { get { return "character-" + assetId; } }

        /// <summary>
        /// Face names add a three-digit number, so id 0012 with face 7 asks for 0012_007.
        /// </summary>
        public Texture2D LoadTextureFace(int id)
        {
            return LoadTexture(assetId + "_" + id.ToString("D3"));
        }

        public override Texture2D LoadTexture(string name)
        {
            Texture2D texture = null;
            TextAsset bin = LoadText(name);
            if (bin != null)
            {
                texture = bin.CreateTexture(name);
                Resources.UnloadAsset(bin);
            }
            return texture;
        }

        public override IEnumerator<Texture2D> LoadTextureAsync(string name)
        {
            Texture2D texture = null;
            var load = LoadTextAsync(name);
            while (load.MoveNext())
            {
                yield return texture;
            }

            if (load.Current != null)
            {
                texture = load.Current.CreateTexture(name);
                Resources.UnloadAsset(load.Current);
            }

            yield return texture;
        }
    }
}
