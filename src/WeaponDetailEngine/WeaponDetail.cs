/*
 * Scene singleton that stores what the detail screen should show and what to call when it closes.
 * When no instance exists, each of the three static Show variants calls onClose at once, so the
 * caller's close callback still runs. Otherwise each variant sets IsProfileStatus and stores the
 * weapon, the optional user weapon and the callback, then marks the screen enabled. OnClose runs
 * the stored callback and then clears it.
 */
using UnityEngine;
using Nordatro;

namespace WeaponDetailEngine
{
    public class WeaponDetail : SingletonMonoBehaviour<WeaponDetail>
    {
        [SerializeField] private DetailUI detailUI;
        [SerializeField] private DetailState detailState;
        [SerializeField] private bool isEnable;
        [SerializeField] private bool isDebug;

        private System.Action onClose;

        /// <summary>
        /// Static shortcuts through Instance, used by the button handlers.
        /// </summary>
        public static DetailUI UI { get { return Instance.detailUI; } } 
        public static DetailState State { get { return Instance.detailState; } }

        public bool IsEnable { get { return isEnable; } }
        public bool IsDebug { get { return false; } }
        public bool IsProfileStatus { get; private set; }

        public Model.UserWeapon UserWeaponData { get; private set; }
        public Model.Weapon WeaponData { get; private set; }

        #region - Method -
        
        public static void Show(Model.Weapon weapon, System.Action onClose = null)
        {
            WeaponDetail instance = WeaponDetail.DoesInstanceExist();

            if (instance != null)
            {
                // Base weapon only, with no user data, so Profile hides the status block.
                instance.IsProfileStatus = false;
                instance.Setup(weapon, null, onClose);
            }
            else if (onClose != null)
            {
                onClose();
            }
        }

        public static void Show(Model.UserWeapon userWeapon, System.Action onClose = null)
        {
            WeaponDetail instance = WeaponDetail.DoesInstanceExist();

            if (instance != null)
            {
                instance.IsProfileStatus = true;
                instance.Setup(userWeapon.weapon, userWeapon, onClose);
            }
            else if (onClose != null)
            {
                onClose();
            }
        }

        public static void ShowSimplified(Model.UserWeapon userWeapon, System.Action onClose = null)
        {
            WeaponDetail instance = WeaponDetail.DoesInstanceExist();

            if (instance != null)
            {
                // The user weapon is stored, but IsProfileStatus is false, so Profile still hides
                // the status block.
                instance.IsProfileStatus = false;
                instance.Setup(userWeapon.weapon, userWeapon, onClose);
            }
            else if (onClose != null)
            {
                onClose();
            }
        }

        private void Setup(Model.Weapon weapon, Model.UserWeapon userWeapon, System.Action onClose)
        {
            // A second Show before OnClose replaces the earlier callback, which then never runs.
            this.onClose = onClose;
            UserWeaponData = userWeapon;
            WeaponData = weapon;
            isEnable = true;
        }

        public void SetEnable(bool value)
        {
            isEnable = value;
        }

        public void OnClose()
        {
            if (onClose != null)
            {
                onClose();
                // Cleared after the call so a repeated OnClose does nothing; a callback that calls
                // Show again has its new onClose erased here.
                onClose = null;
            }
        }
        #endregion
    }
}
