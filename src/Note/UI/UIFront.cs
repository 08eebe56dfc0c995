/*
 * Front layer of the note screen. It holds the detail view, the weapon and job lists with their
 * sort menus, and the confirm dialog, and exposes each through a read-only property, as used by
 * calls like NoteManager.Front.Confirm. SetActive switches the layer's UI camera together with its
 * object, so the two turn on and off as one.
 */
using UnityEngine;

namespace Note.UI
{
    public class UIFront : MonoBehaviour
    {
        [SerializeField]
        private GameObject uiCamera;

        [SerializeField]
        private MemoDetail memoDetail;

        [SerializeField]
        private WeaponList weaponList;

        [SerializeField]
        private WeaponSort weaponSort;

        [SerializeField]
        private JobList jobList;

        [SerializeField]
        private JobSort jobSort;

        [SerializeField]
        private Confirm confirm;

        public MemoDetail Detail
        {
            get
            {
                return memoDetail;
            }
        }

        public WeaponList Weapons
        {
            get
            {
                return weaponList;
            }
        }

        public WeaponSort WeaponSort
        {
            get
            {
                return weaponSort;
            }
        }

        public JobList Jobs
        {
            get
            {
                return jobList;
            }
        }

        public JobSort JobSort
        {
            get
            {
                return jobSort;
            }
        }

        public Confirm Confirm
        {
            get
            {
                return confirm;
            }
        }

        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }
    }
}
