/*
 * Resizes a RectTransform to a UI Text's preferred size, in edit mode as well as play mode. Update
 * compares the text with the last copy it saw and refits only when it changes, on the width, the
 * height or both, as flagged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
    /// <summary>
    /// テキスト量に合わせて矩形をフィットさせる
    /// </summary>
    [ExecuteInEditMode]
    public class TextFitter : MonoBehaviour
    {
        // ------------------------------------------------ serialize field

        [SerializeField]
        private RectTransform uiRect;

        [SerializeField]
        private Text uiText;

        [SerializeField]
        private bool fitWidth = true;

        [SerializeField]
        private bool fitHeight;

        // ------------------------------------------------ private field

        private string text;

        private Vector2 size;

        // ------------------------------------------------ unity event method

        private void Awake()
        {
            if ( uiRect == null )
            {
                uiRect = transform as RectTransform;
            }

            if ( uiText == null )
            {
                uiText = GetComponent<Text>();
                // The cached text is only primed when the Text is found here, so with an assigned
                // uiText the first Update sees a change and fits at once.
                text = uiText.text;
            }
        }

        private void Update()
        {
            if ( uiText!=null && text!=uiText.text )
            {
                text = uiText.text;

                // An axis that is not fitted keeps its current sizeDelta value.
                size.x = fitWidth? uiText.preferredWidth : uiRect.sizeDelta.x;
                size.y = fitHeight? uiText.preferredHeight : uiRect.sizeDelta.y;
                uiRect.sizeDelta = size;
            }
        }
    }
}
