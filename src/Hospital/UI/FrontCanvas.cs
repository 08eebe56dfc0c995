/*
 * Holds the overlay panels and effects of the hospital scene so other code can reach them through
 * properties, for example HospitalManager.Front.RepairConfirm from the bed and weapon items.
 * SetActive switches the canvas and its UI camera together.
 */
using Menu;
using UnityEngine;

namespace Hospital.UI
{
    public class FrontCanvas : MonoBehaviour
    {
        [SerializeField]
        GameObject uiCamera;
        [SerializeField]
        CarteConfirm carteConfirm;
        [SerializeField]
        SpeedConfirm speedConfirm;
        [SerializeField]
        RepairConfirm repairConfirm;
        [SerializeField]
        AdditionConfirm additionConfirm;
        [SerializeField]
        RepairEffect repairEffect;
        [SerializeField]
        private WelcomeEffect welcomeEffect;

        public CarteConfirm CarteConfirm
        {
            get { return carteConfirm; }
        }
        public SpeedConfirm SpeedConfirm
        {
            get { return speedConfirm; }
        }
        public RepairConfirm RepairConfirm
        {
            get { return repairConfirm; }
        }
        public AdditionConfirm AdditionConfirm
        {
            get { return additionConfirm; }
        }
        public RepairEffect RepairEffect
        {
            get { return repairEffect; }
        }
        public WelcomeEffect WelcomeEffect
        {
            get { return welcomeEffect; }
        }

        public void SetActive(bool value)
        {
            // The camera and the canvas are toggled together, so both are always on or off at the
            // same time.
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }
    }
}
