/*
 * Touch catcher for the title screen that holds a tap in Touched until it is reset or the object
 * is hidden.
 */
using UnityEngine;

namespace TitleEngine.UI
{
    public class TouchReceive : MonoBehaviour
    {
        [SerializeField]
        GameObject touchLabel;

        public bool IsActive
        {
            // activeSelf ignores whether parent objects are active.
            get { return gameObject.activeSelf; }
        }

        public bool Touched { get; private set; }

        /// <summary>
        /// Hiding also hides the label and clears Touched; showing leaves both unchanged.
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            if (!value)
            {
                EnableTouchLabel(false);
                Touched = false;
            }
        }

        public void ToucheReset()
        {
            Touched = false;
        }

        public void EnableTouchLabel(bool value)
        {
            touchLabel.SetActive(value);
        }

        void OnClick()
        {
            Debug.Log("OnClick");
            Touched = true;
        }
    }
}
