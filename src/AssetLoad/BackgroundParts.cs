/*
 * Loads textures from one numbered background bundle, with the id padded to four digits, so 12
 * gives background-0012. Names listed in BytesAsset are stored as raw text assets. Each is turned
 * into a texture with CreateTexture, and the text asset is then unloaded. Every other name goes
 * through the ordinary PartsLoader texture load. The async version yields null while its inner
 * load runs and yields the texture last.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace AssetLoad
{
    /// <summary>
    /// GameAssetLoadManagerで使用する背景パーツ生成クラス
    /// </summary>
    public class BackgroundParts : PartsLoader
    {
        public const string Battle = "battle";
        public const string BattleAnimation = "battle_animation";
        public const string Scenario = "scenario";
        public const string Quest = "quest";
        public const string QuestBtn = "quest_btn";
        public const string DetailWeapon = "detail_weapon";
        public const string Fog = "fog";
        public const string General = "general";
        public const string Repair = "repair";
        public const string TacticsBar = "tactics_bar";
        public const string UnserShop = "darkshop";
        public const string GuildTop = "bg_guild_top";
        public const string WorldmapBlurL = "worldmap_blur_left";
        public const string WorldmapBlurR = "worldmap_blur_right";
        public const string WorldmapL = "worldmap_left";
        public const string WorldmapR = "worldmap_right";
        public const string Download = "download";

        string assetId;

        public BackgroundParts(int id) : base()
        {
            assetId = id.ToString("D4");
        }

        /// <summary>
        /// IsBinary compares a name against each entry, exact and case-sensitive.
        /// </summary>
        public static string[] BytesAsset = new string[] {
            DetailWeapon, Fog, General, Repair, TacticsBar,
            WorldmapBlurL, WorldmapBlurR, WorldmapL, WorldmapR,
            Download, UnserShop, GuildTop,
        };

        public override string FileName { get { return "background-" + assetId; } }

        public static bool IsBinary(string name)
        {
            return BytesAsset.Any(file => file == name);
        }

        public override Texture2D LoadTexture(string name)
        {
            Texture2D texture = null;
            if (IsBinary(name))
            {
                // If the text asset is missing, the result stays null; there is no fallback to the
                // ordinary texture load.
                TextAsset bin = LoadText(name);
                if (bin != null)
                {
                    texture = bin.CreateTexture( name );
                    // The text asset is unloaded once the texture exists, since only the texture
                    // is returned.
                    Resources.UnloadAsset(bin);
                }
            }
            else
            {
                texture = base.LoadTexture(name);
            }

            return texture;
        }
        public override IEnumerator<Texture2D> LoadTextureAsync(string name)
        {
            Texture2D texture = null;
            if (IsBinary(name))
            {
                var load = LoadTextAsync(name);
                // Each step of the inner load is passed on as a null yield, so the caller keeps
                // waiting.
                while (load.MoveNext())
                {
                    yield return texture;
                }

                if (load.Current != null)
                {
                    texture =load.Current.CreateTexture(name);
                    Resources.UnloadAsset(load.Current);
                }
            }
            else
            {
                var load = base.LoadTextureAsync(name);
                while (load.MoveNext())
                {
                    yield return texture;
                }
                texture = load.Current;
            }

            // Only this final yield carries the texture, which is null when nothing was found.
            yield return texture;
        }
    }
}
