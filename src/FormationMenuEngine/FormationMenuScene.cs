/*
 * Tracks whether the formation menu scene is ready and enabled, and drives the manager's
 * startFlag. LoadStart marks the scene not ready and sets the flag, LoadFinish hides loading and
 * marks it ready, and disabling clears both.
 */
using UnityEngine;
using Nordatro;

namespace FormationMenuEngine
{
    public class FormationMenuScene : Nordatro.SingletonMonoBehaviour<FormationMenuScene>, Nordatro.ISceneRootEnable
    {
        [SerializeField]
        private bool isReady;
        public bool IsReady { get { return isReady; } }

        [SerializeField]
        private bool isEnable;
        public bool IsEnable { get { return isEnable; } }
        
        
        public void LoadStart()
        {
            isReady = false;
            SingletonMonoBehaviour<FormationMenuManager>.Instance.startFlag = true;
        }

        public void LoadFinish()
        {
            Nordatro.SceneManager.SetLoading(false);
            isReady = true;
        }
        
        public void SetEnable(bool value)
        {
            isEnable = value;
             
            // Disabling resets startFlag and isReady, so the standby check task sends the menu
            // back to Standby and the next load starts not ready. Enabling leaves both values
            // unchanged.
            if(!value)
            {
                SingletonMonoBehaviour<FormationMenuManager>.Instance.startFlag = value;
                isReady = value;
            }
        }
    }
}
