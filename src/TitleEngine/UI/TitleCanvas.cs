/*
 * Sets up the title screen's art. Setup loads the title asset bundle, takes textures from it for
 * the background layers, the company logo and the magic circle, and hands them to those parts.
 * Each texture it takes is kept in a list, so OnDestroy can release it through Unloader. Setup is
 * a coroutine and does nothing until a caller runs it.
 */
using System.Collections;
using System.Collections.Generic;
using AssetLoad;
using UnityEngine;

namespace TitleEngine.UI
{
    public class TitleCanvas : MonoBehaviour
    {
        [SerializeField]
        private Background background;

        [SerializeField]
        private MagicCircle magicCircle;

        [SerializeField]
        private GameLogo gameLogo;

        [SerializeField]
        private CompanyLogo companyLogo;

        [SerializeField]
        private GameStart gameStart;

        [SerializeField]
        private DeviceChangeFinish changeFinish;

        [SerializeField]
        private TouchReceive touch;

        private List<Texture2D> textures = new List<Texture2D>();

        public Background Background { get { return this.background; } }

        public MagicCircle MagicCircle { get { return this.magicCircle; } }

        public GameLogo GameLogo { get { return this.gameLogo; } }

        public CompanyLogo CompanyLogo { get { return this.companyLogo; } }

        public GameStart GameStart { get { return this.gameStart; } }

        public DeviceChangeFinish DeviceChangeFinish { get { return this.changeFinish; } }

        public TouchReceive Touch { get { return this.touch; } }

        public IEnumerator Setup()
        {
            using (var asset = new TitleParts())
            {
                // LoadBundle is stepped by hand, yielding one frame per step, so LoadTexture is
                // only called after the bundle has finished loading.
                var load = asset.LoadBundle();
                while (load.MoveNext()) yield return null;

                var staticTopTex = asset.LoadTexture("bg_start_space_static_top");
                var staticBottomTex = asset.LoadTexture("bg_start_space_static_bottom");
                var middleTopTex = asset.LoadTexture("bg_start_space_middle_top");
                var middleBottomTex = asset.LoadTexture("bg_start_space_middle_bottom");
                var nearTopTex = asset.LoadTexture("bg_start_space_near_top");
                var nearBottomTex = asset.LoadTexture("bg_start_space_near_bottom");

                // Each loaded texture goes into the list right away; one left out would never be
                // released in OnDestroy.
                this.textures.Add(staticTopTex);
                this.textures.Add(staticBottomTex);
                this.textures.Add(middleTopTex);
                this.textures.Add(middleBottomTex);
                this.textures.Add(nearTopTex);
                this.textures.Add(nearBottomTex);

                this.Background.SetActive(true);
                this.Background.SetTexture(
                    staticTopTex,
                    staticBottomTex,
                    middleTopTex,
                    middleBottomTex,
                    nearTopTex,
                    nearBottomTex);

                var companyTex = asset.LoadTexture("company_logo");
                textures.Add(companyTex);

                this.CompanyLogo.SetActive(true);
                this.CompanyLogo.SetTexture(companyTex);

                var circleTex1 = asset.LoadTexture("circle_material_1");
                var circleTex2 = asset.LoadTexture("circle_material_2");
                this.textures.Add(circleTex1);
                this.textures.Add(circleTex2);

                // Unlike the background and the company logo, the magic circle is only given its
                // textures here and is not activated.
                this.MagicCircle.SetTexture(circleTex1, circleTex2);
            }
        }

        private void OnDestroy()
        {
            Debug.Log("TitleTexture Destroy");

            foreach (var tex in this.textures)
            {
                Unloader.Texture(tex);
            }
            this.textures.Clear();
        }

        /// <summary>
        /// Decodes an image stored as a TextAsset in Resources; LoadImage replaces the 0x0 size
        /// with the image's own size.
        /// </summary>
        private Texture2D CreateTexture(string resourceName)
        {
            var texAsset = Resources.Load<TextAsset>(resourceName);

            var tex = new Texture2D(0, 0, TextureFormat.BGRA32, false);
            tex.LoadImage(texAsset.bytes);
            tex.filterMode = FilterMode.Trilinear;
            tex.anisoLevel = 4;
            tex.wrapMode = TextureWrapMode.Clamp;
            // Apply(true, true) builds the mipmaps that trilinear filtering uses and drops the
            // CPU-side copy, so scripts can no longer read or write the pixels.
            tex.Apply(true, true);
            Resources.UnloadAsset(texAsset);

            return tex;
        }
    }
}
