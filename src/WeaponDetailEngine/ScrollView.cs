/*
 * Builds the image strip. Setup clones one part per texture under the grid, turns each texture
 * into a sprite, tints or scales it by texture name and numbers it from 1. It then sorts the grid
 * by that number and enables wrapping and centring. Every sprite it creates is kept so
 * UnloadDestroy can hand them all to the unloader before destroying the strip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DaikonForge.Tween;

namespace WeaponDetailEngine
{
    public class ScrollView : MonoBehaviour
    {
        [SerializeField] private Prefab scrollPartsPrefab;
        [SerializeField] private UIScrollView scroll;
        [SerializeField] private UIGrid grid;
        [SerializeField] private UIWrapContent wrapContent;
        [SerializeField] private UICenterOnChild centerOnChild;
        
        private TweenBase tweenUV;
        /// <summary>
        /// Every sprite made in Setup; UnloadDestroy releases them and empties the list.
        /// </summary>
        private List<Sprite> sprites = new List<Sprite>();

        public UIScrollView Scroll { get { return scroll; } }

        #region - Method -

        public void Setup(List<Texture2D> textures, bool showStand, bool showDamage)
        {
            Transform parent = grid.transform;

            for (int i = 0; i < textures.Count; ++i)
            {
                GameObject prefab = scrollPartsPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
                prefab.transform.localScale = Vector3.one;

                SpriteRenderer renderer = prefab.GetComponent<SpriteRenderer>();
                renderer.enabled = true;
                renderer.sprite = textures[i].ToSprite();

                sprites.Add(renderer.sprite);

                // The name tests run in order, so a name containing both "stand_ll" and "card"
                // only gets the stand tint. A stand or damage image that is not to be shown is
                // drawn black instead of being left out.
                if (renderer.sprite.texture.name.Contains("stand_ll"))
                {
                    renderer.color = showStand ? Color.white : Color.black;
                }
                else if (renderer.sprite.texture.name.Contains("damage_ll"))
                {
                    renderer.color = showDamage ? Color.white : Color.black;
                }
                else if (renderer.sprite.texture.name.Contains("card"))
                {
                    RectTransform rect = (prefab.transform as RectTransform);
                    rect.localScale = Vector3.one * 1.5f;
                }

                ScrollParts parts = prefab.GetComponent<ScrollParts>();
                // Numbers follow list order from 1, so three textures give 1, 2, 3.
                parts.Number = i + 1;
            }

            // Layout components are enabled only after all parts exist, then repositioned and
            // recentred on the new children.
            grid.sorting = UIGrid.Sorting.Custom;
            grid.onCustomSort = CustomSort;
            grid.enabled = true;
            grid.Reposition();

            wrapContent.enabled = true;

            centerOnChild.enabled = true;
            centerOnChild.Recenter();
        }

        private int CustomSort(Transform a, Transform b)
        {
            ScrollParts partsA = a.GetComponent<ScrollParts>();
            ScrollParts partsB = b.GetComponent<ScrollParts>();
            // A negative result puts a first: parts 2 and 5 give -3, so 2 sorts before 5.
            return partsA.Number - partsB.Number;
        }

        public void UnloadDestroy()
        {
            foreach (Sprite sprite in sprites)
            {
                AssetLoad.Unloader.Sprite(sprite);
            }

            sprites.Clear();

            // Destroying the GameObject also removes the cloned parts under it.
            Destroy(gameObject);
        }
        #endregion
    }
}
