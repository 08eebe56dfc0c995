/*
 * Loads and swaps the world map background materials. LoadMap is a coroutine that opens a
 * background bundle and loads the left and right halves in normal and blurred forms. It keeps the
 * four materials in static fields, so every instance shares them and later calls skip any that are
 * already loaded. SetBlur switches both halves between normal and blurred, SetActive scales the
 * map to screen height when shown, and OnDestroy unloads all four. ExecuteInEditMode makes the
 * Unity callbacks run in the editor as well.
 */
namespace QuestEngine.UI
{
    using AssetLoad;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    [ExecuteInEditMode]
    public class WorldMap : MonoBehaviour
    {
        [SerializeField]
        private RectTransform mapMover;
        [SerializeField]
        private RawImage leftMap;
        [SerializeField]
        private RawImage rightMap;

        /// <summary>
        /// These are static, so one instance's OnDestroy releases them for every instance, and the
        /// next LoadMap loads them again.
        /// </summary>
        private static Material normalMapL;
        private static Material normalMapR;
        private static Material blurMapL;
        private static Material blurMapR;

        public IEnumerator LoadMap()
        {
            // The bundle is opened if any of the four materials is missing, and inside it only the
            // missing ones are fetched.
            if(normalMapL == null || normalMapR == null || blurMapL == null || blurMapR == null)
            {
                using (var asset = new BackgroundParts(0))
                {
                    var loadBundle = asset.LoadBundle();
                    // Driving the inner enumerator by hand, with yield return null, advances it
                    // one step per frame.
                    while (loadBundle.MoveNext())
                    {
                        yield return null;
                    }

                    if (normalMapL == null)
                    {
                        var loader = asset.LoadYCgACoAsync("worldmap_left");
                        while (loader.MoveNext())
                        {
                            yield return null;
                        }

                        // After the last step, the loader's Current holds the loaded material.
                        normalMapL = loader.Current;
                    }
                    if (normalMapR == null)
                    {
                        var loader = asset.LoadYCgACoAsync("worldmap_right");
                        while (loader.MoveNext())
                        {
                            yield return null;
                        }

                        normalMapR = loader.Current;
                    }
                    if (blurMapL == null)
                    {
                        var loader = asset.LoadYCgACoAsync("worldmap_blur_left");
                        while (loader.MoveNext())
                        {
                            yield return null;
                        }

                        blurMapL = loader.Current;
                    }
                    if (blurMapR == null)
                    {
                        var loader = asset.LoadYCgACoAsync("worldmap_blur_right");
                        while (loader.MoveNext())
                        {
                            yield return null;
                        }

                        blurMapR = loader.Current;
                    }
                }
            }
        }
        
        private void OnDestroy()
        {
            // Each material is unloaded and its field set to null, so the load check in LoadMap
            // treats it as missing again.
            if (normalMapL != null)
            {
                Unloader.Material(normalMapL);
                normalMapL = null;
            }
            if (normalMapR != null)
            {
                Unloader.Material(normalMapR);
                normalMapR = null;
            }
            if (blurMapL != null)
            {
                Unloader.Material(blurMapL);
                blurMapL = null;
            }
            if (blurMapR != null)
            {
                Unloader.Material(blurMapR);
                blurMapR = null;
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);

            if (value)
            {
                FitScale();
            }
        }

        public void SetBlur(bool value)
        {
            Material selectMat = value ? blurMapL : normalMapL;
            // Assigns only on change, so an unchanged material is not set again.
            if (leftMap.material != selectMat)
            {
                leftMap.material = selectMat;
            }

            selectMat = value ? blurMapR : normalMapR;
            if (rightMap.material != selectMat)
            {
                rightMap.material = selectMat;
            }
        }

        private void Update()
        {
        }

        private void FitScale()
        {
            RectTransform rt = transform as RectTransform;
            // The scale is the rect height divided by 1136: a rect 568 tall gives 0.5, and one
            // 1136 tall gives 1.
            float scale = rt.rect.height / 1136f;
            rt.localScale = Vector3.one * scale;
        }
    }
}
