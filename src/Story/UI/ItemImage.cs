/*
 * A pooled image row for a story page. Init attaches it under the layout rect at unit scale and
 * zero position. Setup fetches the sprite keyed by the item's text and moves the row to the end so
 * it follows page order.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace Story.UI
{
    public class ItemImage : MonoBehaviour
    {
        [SerializeField] private RectTransform uiRect;
        [SerializeField] private Image image;

        //--- Function ---

        public void Init(RectTransform parent)
        {
            this.uiRect.SetParent(parent);
            this.uiRect.localScale = Vector3.one;
            this.uiRect.anchoredPosition3D = Vector3.zero;
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void Setup(StoryItem item)
        {
            this.image.sprite = StoryManager.Asset.GetImage(item.text);
            this.uiRect.SetAsLastSibling();
        }
    }
}
