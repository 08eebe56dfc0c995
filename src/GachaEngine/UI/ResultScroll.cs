/*
 * Builds one grid item for each drawn weapon and loads the "stand_m1" texture once per distinct
 * weapon_id, sharing it among duplicates. It then fits the panel's clip region to this object's
 * rect and repositions the grid. Clear calls Clear on each WeaponItem child but does not destroy
 * the children.
 */
using System.Collections;
using System.Collections.Generic;
using AssetLoad;
using UnityEngine;
using Model;

namespace GachaEngine.UI
{
    public class ResultScroll : MonoBehaviour
    {
        [SerializeField]
        Prefab itemPrefab;
        [SerializeField]
        UIPanel panel;
        [SerializeField]
        UIScrollView scrollView;
        [SerializeField]
        UIGrid grid;

        public IEnumerator Setup(UserWeapon[] userWeapons)
        {
            // The cache lasts one Setup call. For weapon_ids 5, 5 and 7, two bundles are loaded
            // and three items are built, and both items for 5 share one texture.
            Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();
            foreach (var userWeapon in userWeapons)
            {
                Texture2D texture;
                if (!textures.TryGetValue(userWeapon.weapon_id, out texture))
                {
                    using (var asset = new WeaponParts(userWeapon.weapon_id))
                    {
                        var load = asset.LoadBundle();
                        while (load.MoveNext()) yield return null;
                        texture = asset.LoadTexture("stand_m1");

                        textures.Add(userWeapon.weapon_id, texture);
                    }
                }

                var itemObject = itemPrefab.CloneAsChildren(grid.transform);
                itemObject.transform.localScale = Vector3.one;
                var weaponItem = itemObject.GetComponent<WeaponItem>();
                weaponItem.Setup(userWeapon, texture, scrollView);
            }
            // Only the dictionary is emptied; the textures stay assigned to the items.
            textures.Clear();

            var thisRect = transform as RectTransform;
            Vector4 newBaseClipRegion = Vector4.zero;
            newBaseClipRegion.x = thisRect.anchoredPosition.x;
            newBaseClipRegion.y = thisRect.anchoredPosition.y;
            newBaseClipRegion.z = thisRect.rect.width;
            newBaseClipRegion.w = thisRect.rect.height;

            // The clip region takes x and y from anchoredPosition and z and w from the rect's
            // width and height. It is assigned only when it differs from the current one.
            if (panel.baseClipRegion != newBaseClipRegion)
            {
                panel.baseClipRegion = newBaseClipRegion;
            }

            grid.Reposition();
        }

        public void Clear()
        {
            foreach (Transform child in grid.transform)
            {
                var item = child.GetComponent<WeaponItem>();
                if (item)
                {
                    item.Clear();
                }
            }
        }
    }
}
