/*
 * A pooled, tappable row in a story page. Init places it under the page layout rect, and Setup
 * styles its text, outline, shadow and width from one story item, then moves it to the end of the
 * sibling order. OnButton maps the stored item tag to close, next or previous on the story
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Story.Task;
using Nordatro;

namespace Story.UI
{
    public class ItemButton : MonoBehaviour
    {
        /// <summary>
        /// Defaults that Setup uses when the item gives zero or less: font size 28, line spacing 1
        /// and a preferred width of 400.
        /// </summary>
        private const int TEXT_SIZE = 28;
        private const float TEXT_INTERVAL = 1f;
        private const float BUTTON_MIN_WIDTH = 400f;

        [SerializeField] private RectTransform uiRect;
        [SerializeField] private Text uiText;
        [SerializeField] private Outline outline;
        [SerializeField] private Shadow shadow;
        [SerializeField] private LayoutElement layout;
        [Space(10)]
        [SerializeField] private Font ttRodin;
        [SerializeField] private Font ttRocknRoll;

        //--- NonSerialized ---
        private ItemTag itemTag;

        //--- Function ---

        public void Init(RectTransform parent)
        {
            // SetParent keeps the world position, so local scale and anchored position are reset
            // afterwards to sit cleanly in the parent layout.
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
            // The font match ignores case, and any other font name, null included, falls back to
            // Rodin.
            if (0 == string.Compare(item.param.font, "RocknRoll", true))
            {
                this.uiText.font = ttRocknRoll;
            }
            else
            {
                this.uiText.font = ttRodin;
            }

            this.itemTag = item.tag;
            this.uiText.text = item.text;
            // For example, a font_size of 0 gives 28 and a font_size of 36 stays 36. Line spacing
            // takes the item value only when it is above 0.
            this.uiText.fontSize = 0 >= item.param.font_size ? TEXT_SIZE : item.param.font_size;
            this.uiText.lineSpacing = 0f < item.param.line_spacing ? item.param.line_spacing : TEXT_INTERVAL;

            // Text is centred vertically. Left and right match without regard to case, and every
            // other value centres the text.
            if (0 == string.Compare(item.param.text_alignment, "left", true))
            {
                this.uiText.alignment = TextAnchor.MiddleLeft;
            }
            else if (0 == string.Compare(item.param.text_alignment, "right", true))
            {
                this.uiText.alignment = TextAnchor.MiddleRight;
            }
            else
            {
                this.uiText.alignment = TextAnchor.MiddleCenter;
            }

            // A null or empty colour turns the outline off. Otherwise a missing x or y offset
            // defaults to 1 or -1.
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
            // The shadow uses the same colour check and the same (1, -1) default offsets as the
            // outline.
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
            // BUTTON_MIN_WIDTH is only a default, not a floor: any positive button_width, even 50,
            // replaces it.
            if (0f < item.param.button_width)
            {
                this.layout.preferredWidth = item.param.button_width;
            }
            else
            {
                this.layout.preferredWidth = BUTTON_MIN_WIDTH;
            }
            // Moving to the last sibling keeps rows in the order Setup is called, which is the
            // page's item order.
            this.uiRect.SetAsLastSibling();
        }

        public void OnButton()
        {
            // Tags other than Close, Next and Prev do nothing when tapped.
            if (this.itemTag == ItemTag.Close)
            {
                StoryManager.Instance.Close();
            }
            if (this.itemTag == ItemTag.Next)
            {
                StoryManager.Instance.SendEvent(EventKey.Next);
            }
            if (this.itemTag == ItemTag.Prev)
            {
                StoryManager.Instance.SendEvent(EventKey.Prev);
            }
        }
    }
}
