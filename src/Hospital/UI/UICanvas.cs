/*
 * Holds the main hospital screen's menu, bed list and weapon list for other code to reach through
 * properties, and switches the canvas together with its UI camera.
 */
using Nordatro;
using Nordatro.Sound;
using Mail;
using Menu;
using Note.UI;
using UnityEngine;

namespace Hospital.UI
{   //本場　UIゲームオブジェクト
    public class UICanvas : MonoBehaviour
    {
        [SerializeField]
        GameObject uiCamera;
        [SerializeField]
        UIMenu uiMenu;
        [SerializeField]
        BedList bedList;
        [SerializeField]
        WeaponList weaponList;

        public UIMenu Menu { get { return uiMenu; } }    //オブジェクト保持のため必須
        public BedList Beds { get { return bedList; } }  //オブジェクト保持のため必須
        public WeaponList Weapons { get { return weaponList; } }  //オブジェクト保持のため必須

        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }
    }
}
