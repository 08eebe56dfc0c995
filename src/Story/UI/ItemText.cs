/*
 * A pooled body-text row for a story page. Init attaches it under the layout rect at unit scale
 * and zero position. Setup styles it from one item with the same font, outline and shadow rules as
 * the button row, but with larger defaults, top-anchored alignment and left as the fallback
 * alignment, then moves it to the end of the sibling order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Story.UI
{
    public class ItemText : MonoBehaviour
    {
        /// <summary>
        /// Defaults when the item gives zero or less: size 29 and line spacing 2.3. For example, a
        /// line_spacing of 0 gives 2.3, while 1.5 stays 1.5.
        /// </summary>
        private const int TEXT_SIZE = 29;
        private const float TEXT_INTERVAL = 2.3f;

        [SerializeField] private RectTransform uiRect;
        [SerializeField] private Text uiText;
        [SerializeField] private Outline outline;
        [SerializeField] private Shadow shadow;
        [SerializeField, Space(10)] private Font ttRodin;
        [SerializeField] private Font ttRocknRoll;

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
            // The match ignores case, and any other font name, null included, uses Rodin.
            if (0 == string.Compare(item.param.font, "RocknRoll", true))
            {
                this.uiText.font = ttRocknRoll;
            }
            else
            {
                this.uiText.font = ttRodin;
            }
            this.uiText.text = item.text;
            this.uiText.fontSize = 0 >= item.param.font_size ? TEXT_SIZE : item.param.font_size;
            this.uiText.lineSpacing = 0f < item.param.line_spacing ? item.param.line_spacing : TEXT_INTERVAL;

            // Text is anchored to the top. Center and right match without regard to case, and
            // every other value, null included, gives left.
            if (0 == string.Compare(item.param.text_alignment, "center", true))
            {
                this.uiText.alignment = TextAnchor.UpperCenter;
            }
            else if (0 == string.Compare(item.param.text_alignment, "right", true))
            {
                this.uiText.alignment = TextAnchor.UpperRight;
            }
            else
            {
                this.uiText.alignment = TextAnchor.UpperLeft;
            }

            // A null or empty colour disables the outline. Otherwise a missing x offset defaults
            // to 1 and a missing y offset to -1.
            if (string.IsNullOrEmpty(item.param.outline_color))
            {
                this.outline.enabled = false;
            }
            else
            {
                this.outline.enabled = true;
                this.outline.effectColor = item.param.outline_color.ToColor32();
                var distance = Vector2.zero;
                distance.x = !item.param.outline_distance_x.HasValue ? 1f : item.param.outline_distance_x.Value;
                distance.y = !item.param.outline_distance_y.HasValue ? -1f : item.param.outline_distance_y.Value;
                this.outline.effectDistance = distance;
            }
            // The shadow uses the same colour check and (1, -1) defaults as the outline.
            if (string.IsNullOrEmpty(item.param.shadow_color))
            {
                this.shadow.enabled = false;
            }
            else
            {
                this.shadow.enabled = true;
                this.shadow.effectColor = item.param.shadow_color.ToColor32();
                var distance = Vector2.zero;
                distance.x = !item.param.shadow_distance_x.HasValue ? 1f : item.param.shadow_distance_x.Value;
                distance.y = !item.param.shadow_distance_y.HasValue ? -1f : item.param.shadow_distance_y.Value;
                this.shadow.effectDistance = distance;
            }
            // Last-sibling placement keeps rows in the order Setup is called.
            this.uiRect.SetAsLastSibling();
        }
    }
}
