namespace AssetLoad
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The constants name textures in the partner bundle, with sizes noted beside them. Stand sizes
    /// vary with the unlock state described there.
    /// </summary>
    public class PartnerParts : PartsLoader
    {
        // テクスチャ名
        // 1024x1024
        public const string Thumbnail = "thumbnail";
        // 768x1024
        public const string Stand = "stand";
        // 768x1024 / 768x1360（滅王紋解放状況で差し替え）
        public const string StandM = "stand_m";
        // 768x1170 / 768x1510（滅王紋解放状況で差し替え）
        public const string StandLL = "stand_ll";
        // 804×914
        public const string Battle = "battle";
        public const string Circle = "circle";

        // Asset ID
        private string assetId;

        /// <summary>
        /// The partner's pose whose parts make_parts takes from the tile: normal, or with the arm
        /// (arm_normal).
        /// </summary>
        public enum PartnerMotionPattern
        {
            normal,
            arm_normal,
        }

        /// <summary>A rectangle on the tile texture, in pixels from its bottom left.</summary>
        public struct Coordinate
        {
            public int x, y, width, height;
        }

        /// <summary>One part of the partner on the tile texture: its name there and its rectangle.</summary>
        public class TileTexture
        {
            public string name;
            public Coordinate Coord;
        }

        /// <summary>A face part: it is cut from its tile and shown by a widget of its own (FormationEngine.JobFace).</summary>
        public class FaceTexture : TileTexture
        {
            public Texture2D tile;
            public UITexture widget;
        }

        /// <summary>The face parts that go on a body: the eyes, the eyes' back and the mouth.</summary>
        public class FaceToggle
        {
            public FaceTexture eye, eye_ba, mouth;
        }

        /// <summary>The texture that holds all the parts of the pose (the partner atlas's texture).</summary>
        public Texture2D EyTileTexture { get; private set; }
        /// <summary>The body, head, hair, arm and second body (GranBody) on the tile.</summary>
        public TileTexture EyTexture { get; private set; }
        public TileTexture HeadTexture { get; private set; }
        public TileTexture HairTexture { get; private set; }
        public TileTexture ArmTexture { get; private set; }
        public TileTexture GranTexture { get; private set; }
        public FaceToggle EyTog { get; private set; }

        /// <summary>
        /// The parts of the partner's pose, from the partner atlas ("npc_" + id): its texture is the
        /// tile, and each part is the atlas entry named after the pose and the part (e.g. "normal_head").
        /// A downloaded package opens at once; while it is not on the device, the parts have no tile
        /// and empty rectangles.
        /// </summary>
        public static PartnerParts make_parts(int id, PartnerMotionPattern pattern)
        {
            var parts = new PartnerParts(id);
            parts.LoadBundle().MoveNext();
            SmoothMoves.TextureAtlas atlas = parts.LoadAtlas();
            parts.Dispose();
            Texture2D tile = atlas != null ? atlas.texture : null;
            parts.EyTileTexture = tile;
            parts.EyTexture = Find(atlas, pattern, new TileTexture { name = "body" });
            parts.HeadTexture = Find(atlas, pattern, new TileTexture { name = "head" });
            parts.HairTexture = Find(atlas, pattern, new TileTexture { name = "hair" });
            parts.ArmTexture = Find(atlas, pattern, new TileTexture { name = "arm" });
            parts.GranTexture = Find(atlas, pattern, new TileTexture { name = "gran_body" });
            parts.EyTog = new FaceToggle
            {
                eye = Find(atlas, pattern, new FaceTexture { name = "eye", tile = tile }),
                eye_ba = Find(atlas, pattern, new FaceTexture { name = "eye_ba", tile = tile }),
                mouth = Find(atlas, pattern, new FaceTexture { name = "mouth", tile = tile }),
            };
            return parts;
        }

        /// <summary>The part's rectangle: its atlas entry's uv rectangle in the atlas texture's pixels.</summary>
        static T Find<T>(SmoothMoves.TextureAtlas atlas, PartnerMotionPattern pattern, T part) where T : TileTexture
        {
            int index = atlas != null ? atlas.textureNames.IndexOf(pattern + "_" + part.name) : -1;
            if (index < 0 || atlas.texture == null || atlas.uvs.Count <= index) return part;
            Rect uv = atlas.uvs[index];
            part.Coord = new Coordinate
            {
                x = Mathf.RoundToInt(uv.x * atlas.texture.width),
                y = Mathf.RoundToInt(uv.y * atlas.texture.height),
                width = Mathf.RoundToInt(uv.width * atlas.texture.width),
                height = Mathf.RoundToInt(uv.height * atlas.texture.height),
            };
            return part;
        }

        // コンストラクタ
        public PartnerParts( int id)
        {
            this.assetId = id.ToString();
        }

        // -- Partsメソッド ------------------------------------

        // AssetBundle ファイル名
        public override string FileName
        {
            // For example, id 8 opens bundle "npc-8", and LoadAtlas reads atlas "npc_8" from it.
            get { return "npc-" + assetId; }
        }


        // -- Loadメソッド ------------------------------------

        /// <summary> TextureAtlas データ読込</summary>
        public SmoothMoves.TextureAtlas LoadAtlas()
        {
            string name = "npc_" + assetId;
            return base.LoadAtlas(name);
        }

        /// <summary> TextureAtlas データ読込</summary>
        public IEnumerator<SmoothMoves.TextureAtlas> LoadAtlasAsync()
        {
            string name = "npc_" + assetId;

            // ロード
            var load = base.LoadAtlasAsync(name);
            // Yields null while loading, then the atlas once.
            while (load.MoveNext())
            {
                yield return null;
            }

            // After the loop, Current holds the last value yielded by the base load, which is the
            // atlas or null.
            yield return load.Current;
        }
    }
}
