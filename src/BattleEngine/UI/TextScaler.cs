/*
 * Shrinks a Text's RectTransform scale so the text's preferred size fits inside the rect, never
 * going below minScale. The check reruns only when the string changes, and it also runs in the
 * editor.
 */
namespace BattleEngine.UI
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using Random = UnityEngine.Random;

    [ExecuteInEditMode]
    public class TextScaler : MonoBehaviour
    {
        [SerializeField] private RectTransform uiRect;
        [SerializeField] private Text uiText;
        [SerializeField] private Vector2 maxScale = Vector2.one;
        [SerializeField] private Vector2 minScale = Vector2.zero;
        [SerializeField] private bool preserveAspect = true;
        /// <summary>
        /// The last string that was fitted. Because Update skips while the string is unchanged,
        /// resizing the rect alone does not trigger a refit.
        /// </summary>
        private string text;

        private void Awake()
        {
            if (uiRect == null) {
                uiRect = transform as RectTransform;
            }
            if (uiText == null) {
                uiText = GetComponent<Text>();
            }
        }

        private void Update()
        {
            if(uiText == null || text == uiText.text) {
                return;
            }
            var scale = maxScale;
            // A non-positive maxScale axis skips fitting on that axis. Example: preferredWidth
            // 200, maxScale.x 1 and width 150 give scale.x 0.75, which is then raised to
            // minScale.x if it is smaller.
            if (0 < maxScale.x) {
                var textWidth = uiText.preferredWidth * maxScale.x;
                var uiWidth = uiRect.sizeDelta.x;
                if (uiWidth < textWidth) {
                    scale.x *= (uiWidth / textWidth);
                    scale.x = Mathf.Max(scale.x, minScale.x);
                }
            }
            if (0 < maxScale.y) {
                var textHeight = uiText.preferredHeight * maxScale.y;
                var uiHeight = uiRect.sizeDelta.y;
                if (uiHeight < textHeight) {
                    scale.y *= (uiHeight / textHeight);
                    scale.y = Mathf.Max(scale.y, minScale.y);
                }
            }
            // Both axes take the smaller factor so the text is not distorted; with x 0.75 and y 1,
            // both become 0.75.
            if (preserveAspect) {
                var ratio = Mathf.Min(scale.x, scale.y);
                scale.x = scale.y = ratio;
            }
            // The scale is written only when it differs by more than float tolerance.
            if (!Mathf.Approximately(uiRect.localScale.x, scale.x) || !Mathf.Approximately(uiRect.localScale.y, scale.y)) {
                uiRect.localScale = scale;
            }
            text = uiText.text;
        }
    }
}
