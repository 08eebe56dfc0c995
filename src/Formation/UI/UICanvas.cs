/*
 * Holds the formation screen's menu and party panels, and switches the canvas and its UI camera
 * object on or off together.
 */
using UnityEngine;

namespace Formation.UI
{
    public class UICanvas : MonoBehaviour
    {
        [SerializeField]
        GameObject uiCamera     = null;
        [SerializeField]
        UIMenu uiMenu           = null;

        [SerializeField]
        UIParty uiParty         = null;

        
        public UIMenu Menu { get { return uiMenu; } }
        public UIParty Party { get { return uiParty; } }

        
        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }
    }
}
