/*
 * Idle state of the hospital FSM. On entry it hides both canvases and every panel and popup, and
 * resets the blackboard, data and assets, then waits until HospitalScene reports a load has begun.
 * On exit it turns the two root canvases back on and leaves individual panels for later states.
 */
namespace Hospital.Task
{
    /// <summary>
    /// 表も待機するのが仕様
    /// </summary>
    public class ActionStandby : HospitalActionTask
    {
        protected override string info
        {
            get { return "Standby"; }
        }

        protected override void OnExecute()
        {
            HospitalManager.UI.SetActive(false);
            
            HospitalManager.UI.Menu.SetActive(false);
            HospitalManager.UI.Beds.SetActive(false);
            HospitalManager.UI.Weapons.SetActive(false);
            
            
            HospitalManager.Front.SetActive(false);
            HospitalManager.Front.CarteConfirm.SetActive(false);
            HospitalManager.Front.SpeedConfirm.SetActive(false);
            HospitalManager.Front.RepairConfirm.SetActive(false);
            HospitalManager.Front.AdditionConfirm.SetActive(false);
            HospitalManager.Front.RepairEffect.SetActive(false);
            HospitalManager.Front.WelcomeEffect.SetActive(false);
            
           

            // Clears the blackboard, data and assets so the next visit starts fresh.
            HospitalManager.State.Clear();
            HospitalManager.Data.Clear();
            HospitalManager.Asset.Clear();
        }

        protected override void OnUpdate()
        {
            // Ends when LoadStart sets IsLoad; SetEnable(false) clears that flag again.
            if (HospitalManager.Scene.IsLoad)
            {
                EndAction();
            }
        }


        protected override void OnStop()
        {
            HospitalManager.UI.SetActive(true);
            HospitalManager.Front.SetActive(true);
        }
    }
}
