/*
 * Tracks three lifecycle flags for the hospital scene: a load was requested, the loaded data is
 * ready, and the scene is enabled.
 */
using Nordatro;
using UnityEngine;

namespace Hospital
{
    public class HospitalScene : MonoBehaviour, ISceneRootEnable
    {
        [SerializeField] private bool isLoad;
        [SerializeField] private bool isReady;
        [SerializeField] private bool isEnable;
        
        public bool IsLoad { get { return isLoad; } }
        public bool IsReady { get { return isReady; } }
        public bool IsEnable { get { return isEnable; } }
        
        /// <summary>
        /// Starts a new load cycle and clears ready so waiting code does not act on the previous
        /// load.
        /// </summary>
        public void LoadStart()
        {
            isLoad = true;
            isReady = false;
        }

        public void LoadFinish()
        {
            isReady = true;
        }

        /// <summary>
        /// Disabling also drops the load and ready flags, returning to the state that
        /// ConditionStandby and ActionStandby look for.
        /// </summary>
        public void SetEnable(bool value)
        {
            isEnable = value;
            
            if (!value)
            {
                isLoad = false;
                isReady = false;
            }
        }
    }
}
