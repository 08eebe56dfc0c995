/*
 * Lays out one ShopParts signboard per shop in ShopManager.Data.Shops, reusing pooled entries.
 * MakeList hides all pooled parts. For each shop it then takes the first inactive part, or clones
 * shopParts[0] under this rect when none is left, so the pool grows to the largest shop count
 * seen. Finally it moves the drag camera back to the origin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ShopEngine.UI
{
    public class PortalGrid : MonoBehaviour
    {
        [SerializeField]
        private RectTransform selfRect;

        [SerializeField]
        private UIDraggableCamera draggable;

        [SerializeField]
        private List<ShopParts> shopParts;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void MakeList()
        {
            foreach (var item in shopParts)
            {
                item.gameObject.SetActive(false);
            }
            foreach (var item in ShopManager.Data.Shops)
            {
                var parts = shopParts.Find(i => !i.gameObject.activeSelf);
                if (parts == null)
                {
                    // Cloning indexes shopParts[0], so the list needs at least one entry; the
                    // clone is reparented and its scale and position are reset.
                    parts = Object.Instantiate(shopParts[0]);
                    var t = parts.transform;
                    t.SetParent(selfRect);
                    t.localScale = Vector3.one;
                    t.localPosition = Vector3.zero;
                    shopParts.Add(parts);
                }
                parts.SetActive(true);
                parts.Setup(item, draggable);
            }
            draggable.transform.localPosition = Vector3.zero;
        }

        public void ClearList()
        {
            foreach (Transform item in selfRect)
            {
                item.gameObject.SetActive(false);
            }
        }
    }
}
