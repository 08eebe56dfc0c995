/*
 * Tracks three flags for the scene root: a load was requested, the data is ready, and the scene is
 * enabled.
 */
using UnityEngine;
using Nordatro;

namespace Supply
{
    public class SupplyScene : MonoBehaviour, ISceneRootEnable
    {
        [SerializeField]
        private bool isLoad;
        [SerializeField]
        private bool isReady;
        [SerializeField]
        private bool isEnable;

        public bool IsLoad
        {
            get { return isLoad; }
        }

        public bool IsReady
        {
            get { return isReady; }
        }

        public bool IsEnable
        {
            get { return isEnable; }
        }

        /// <summary>
        /// Starting a load clears isReady until ActionLoad calls LoadFinish.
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

        public void SetEnable(bool value)
        {
            isEnable = value;

            // Disabling resets both load flags, which lets ConditionStandby send the state machine
            // back to standby.
            if (!value)
            {
                isLoad = false;
                isReady = false;
            }
        }
    }
}
