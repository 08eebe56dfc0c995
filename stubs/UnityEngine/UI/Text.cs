// Stand-in for the Unity engine: UnityEngine.UI.Text, a holder of its values; the preferred size is estimated from the text.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ILayoutElement
    {
        static readonly Regex Tags = new Regex("<(/?(b|i|size|color|material|quad)[^>]*)>", RegexOptions.Compiled);

        [SerializeField] protected string m_Text = "";
        Font m_Font;

        public virtual string text { get { return m_Text; } set { value = value ?? ""; if (m_Text != value) { m_Text = value; SetVerticesDirty(); SetLayoutDirty(); } } }
        public Font font { get { return m_Font; } set { m_Font = value; SetAllDirty(); } }
        /// <summary>
        /// Setting fontSize, fontStyle, alignment, lineSpacing or the overflow modes marks nothing
        /// dirty here, while Unity marks the vertices and layout dirty.
        /// </summary>
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool alignByGeometry { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        /// <summary>
        /// Fixed at 1 here, while Unity returns the canvas scale factor for dynamic fonts.
        /// </summary>
        public float pixelsPerUnit { get { return 1f; } }
        public override Texture mainTexture { get { return font != null && font.material != null ? font.material.mainTexture : null; } }

        // Width of a character: about half the size for narrow scripts, the full size for wide (CJK) ones.
        float CharWidth(char c) { return c < 0x1100 || (c >= 0xFF61 && c <= 0xFF9F) ? fontSize * 0.55f : fontSize; }
        string Plain { get { return supportRichText ? Tags.Replace(m_Text ?? "", "") : (m_Text ?? ""); } }
        float LineHeight { get { return fontSize * 1.15f * lineSpacing; } }

        public virtual float preferredWidth
        {
            get
            {
                float max = 0f;
                foreach (var line in Plain.Split('\n'))
                {
                    float w = 0f;
                    foreach (char c in line) w += CharWidth(c);
                    max = Math.Max(max, w);
                }
                return max;
            }
        }

        public virtual float preferredHeight
        {
            get
            {
                string s = Plain;
                if (s.Length == 0) return 0f;
                float limit = horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.rect.width : 0f;
                int lines = 0;
                foreach (var line in s.Split('\n'))
                {
                    lines++;
                    if (limit <= 0f) continue;
                    float w = 0f;
                    foreach (char c in line)
                    {
                        float cw = CharWidth(c);
                        if (w > 0f && w + cw > limit) { lines++; w = 0f; }
                        w += cw;
                    }
                }
                return lines * LineHeight;
            }
        }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual int layoutPriority { get { return 0; } }
        public virtual float minWidth { get { return 0f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float flexibleHeight { get { return -1f; } }

        public override void SetNativeSize() { }
    }
}
