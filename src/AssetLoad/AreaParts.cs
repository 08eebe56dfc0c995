/*
 * Reads textures from the quest-area bundle; LoadBanner(3) asks for the texture quest_btn_area_3.
 */
using UnityEngine;

namespace AssetLoad
{
    public class AreaParts : PartsLoader
    {
        public AreaParts() : base()
        {
        }

        public override string FileName { get { return "quest-area"; } }

        public Texture2D LoadBanner(int id)
        {
            return LoadTexture("quest_btn_area_" + id);
        }
    }
}
