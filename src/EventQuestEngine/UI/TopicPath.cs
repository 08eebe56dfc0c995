/*
 * Breadcrumb header that shows or hides itself together with its back button; SetPath replaces the
 * displayed path text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EventQuestEngine.UI
{
    public class TopicPath : MonoBehaviour
    {
        [SerializeField]
        GameObject backButton = default;
        [SerializeField]
        Text uiText = default;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            backButton.SetActive(value);
        }

        public void SetPath(string path)
        {
            uiText.text = path;
        }
    }
}
