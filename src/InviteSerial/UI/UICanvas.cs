/*
 * Root of the invite-serial UI, exposing the menu, list and confirm panels. Its SetActive switches
 * its UI camera together with itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Global.UI;
using Model;
using Nordatro;

namespace InviteSerial.UI
{
    public class UICanvas : MonoBehaviour
    {
        [SerializeField]
        private GameObject uiCamera = null;
        [SerializeField]
        private UIMenu uiMenu = null;
        [SerializeField]
        private UISerials uiSerials = null;
        [SerializeField]
        private UIConfirm uiConfirm = null;


        public UIMenu Menu
        {
            get { return uiMenu; }
        }

        public UISerials Serials
        {
            get { return uiSerials; }
        }

        public UIConfirm Confirm
        {
            get { return uiConfirm; }
        }

        public void SetActive(bool value)
        {
            // The camera is a separate object, so it is toggled explicitly alongside this one.
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }
    }
}
