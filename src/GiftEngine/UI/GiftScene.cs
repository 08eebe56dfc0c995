/*
 * Holds three flags for the gift scene's lifecycle: LoadStart sets loading and clears ready,
 * LoadFinish marks ready, and SetEnable(false) clears all three. GiftAction waits on IsReady,
 * ActionsStandby on IsLoad and ActionLoad on IsEnable.
 */
using Nordatro;
using UnityEngine;

namespace GiftEngine.UI
{
    public class GiftScene : MonoBehaviour, ISceneRootEnable
    {
        [SerializeField]
        private bool isLoad;
        [SerializeField]
        private bool isReady;
        [SerializeField]
        private bool isEnable;
        
        public bool IsLoad { get { return this.isLoad; } }
        public bool IsReady { get { return this.isReady; } }
        public bool IsEnable { get { return this.isEnable; } }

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
        /// Enabling leaves isLoad and isReady unchanged; only disabling resets them.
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
