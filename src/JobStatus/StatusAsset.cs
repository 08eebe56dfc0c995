/*
 * Loads and holds the art of the job status screen: a background material, a sprite atlas and one
 * job's standing picture, each from its own asset bundle. Each Load method is a coroutine that
 * steps the bundle's LoadBundle enumerator to its end, yielding one frame per step, then takes the
 * asset out and disposes the bundle object. The getters just hand back what was loaded, so they
 * return null before the matching Load has finished; the sprite getters fail on the null atlas
 * instead. Clear unloads all three and resets them.
 */
using System.Collections;
using UnityEngine;
using AssetLoad;
using Nordatro;

namespace JobStatus
{
    /// <summary>
    /// ジョブステータス管理用素材クラス.
    /// </summary>
    public class StatusAsset
    {
        /// <summary>
        /// 背景マテリアル.
        /// </summary>
        private Material background;
        /// <summary>
        /// ジョブ画像.
        /// </summary>
        private Texture2D standLL;
        /// <summary>
        /// スプライト格納アトラス.
        /// </summary>
        private AtlasData atlas;

        /// <summary>
        /// 背景素材を読み込む.
        /// </summary>
        public IEnumerator LoadBG()
        {
            BackgroundParts asset = new BackgroundParts(0);
            IEnumerator load = asset.LoadBundle();
            while (load.MoveNext()) yield return null;

            var assetName = "detail_weapon";
            // The material is taken out before Dispose on the next line; the field keeps its own
            // reference, which Clear later passes to Unloader.
            this.background = asset.LoadYCgACo(assetName);
            asset.Dispose();
        }

        /// <summary>
        /// 背景マテリアルを取得する.
        /// </summary>
        public Material Background()
        {
            return this.background;
        }

        /// <summary>
        /// スプライト格納アトラスを読み込む.
        /// </summary>
        public IEnumerator LoadSprites()
        {
            JobDetailParts asset = new JobDetailParts();
            IEnumerator load = asset.LoadBundle();
            while (load.MoveNext()) yield return null;

            this.atlas = asset.LoadAtlas();
            asset.Dispose();
        }

        /// <summary>
        /// ジョブアビリティのUI下地スプライトを取得する.
        /// </summary>
        public Sprite ChartBaseSprite()
        {
            // Works only after LoadSprites has set the atlas, and FindSprite looks the sprite up
            // by name in that atlas; the three sprite getters below have the same requirement.
            return this.atlas.FindSprite("chart_job_detail_element_bg");
        }

        /// <summary>
        /// ジョブアビリティのUIの線スプライトを取得する.
        /// </summary>
        public Sprite ChartLineSprite()
        {
            return this.atlas.FindSprite("chart_job_detail_element");
        }

        /// <summary>
        /// ステータスのUI背景スプライトを取得する.
        /// </summary>
        public Sprite StatusBaseSprite()
        {
            return this.atlas.FindSprite("bg_job_description");
        }

        /// <summary>
        /// ステータスのUIスキルラベルスプライトを取得する.
        /// </summary>
        public Sprite SkillLabelSprite()
        {
            return this.atlas.FindSprite("label_job_detail_skill");
        }

        /// <summary>
        /// 指定したジョブのパーツを読み込み.
        /// </summary>
        /// <param name="id">ジョブのID</param>
        public IEnumerator LoadJob(int id)
        {
            // The id picks the bundle to open; the setup action passes the job's texture_id here.
            PartnerParts asset = new PartnerParts(id);
            IEnumerator load = asset.LoadBundle();
            while (load.MoveNext()) yield return null;

            this.standLL = asset.LoadTexture("stand_ll");
            asset.Dispose();
        }

        /// <summary>
        /// ジョブ画像を取得する.
        /// </summary>
        public Texture2D JobStandLL()
        {
            return this.standLL;
        }

        /// <summary>
        /// データを解放する.
        /// </summary>
        public void Clear()
        {
            Unloader.Material(this.background);
            Unloader.AtlasData(this.atlas);
            Unloader.Texture(this.standLL);

            // The fields are nulled after unloading so the getters stop returning the released
            // objects until the next Load.
            this.background = null;
            this.atlas = null;
            this.standLL = null;
        }
    }
}
