/*
 * A pooled vertical gap for a story page. Its height is set through the layout element's preferred
 * height, and it moves to the end of the sibling order so it follows page order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Story.UI
{
    public class ItemSpace : MonoBehaviour
    {
        private const float END_SPACE_HEIGHT = 110f;
        private const float SPACE_HEIGHT = 32f;

        [SerializeField] private RectTransform uiRect;
        [SerializeField] private LayoutElement layout;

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
            // EndSpace always uses 110 whatever space_height says. Other spaces use a positive
            // space_height or fall back to 32.
            if (item.tag == ItemTag.EndSpace)
            {
                this.layout.preferredHeight = END_SPACE_HEIGHT;
            }
            else if (0 < item.param.space_height)
            {
                this.layout.preferredHeight = item.param.space_height;
            }
            else
            {
                this.layout.preferredHeight = SPACE_HEIGHT;
            }
            this.uiRect.SetAsLastSibling();
        }
    }
}
