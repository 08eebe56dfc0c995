/*
 * Front layer of the formation scene. It groups the menu header, the weapon and job lists and
 * their sort panels, and gives tasks read-only access to them. SetActive switches the canvas and
 * its UI camera together, while child panels keep their own active state.
 */
using Nordatro;
using UnityEngine;

namespace Formation.UI
{
    public class FrontCanvas : MonoBehaviour
    {
        #region member

        [SerializeField]
        private GameObject uiCamera;

        [SerializeField]
        private FrontMenu frontMenu;
        [SerializeField]
        private WeaponList weaponList;
        [SerializeField]
        private WeaponSort weaponSort;
        [SerializeField]
        private JobList jobList;
        [SerializeField]
        private JobSort jobSort;

        #endregion member

        #region property

        public FrontMenu Menu { get { return frontMenu; } }
        public WeaponList WeaponList { get { return weaponList; } }
        public WeaponSort WeaponSort { get { return weaponSort; } }
        public JobList JobList { get { return jobList; } }
        public JobSort JobSort { get { return jobSort; } }

        #endregion property

        #region public method

        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }

        #endregion public method
    }
}
