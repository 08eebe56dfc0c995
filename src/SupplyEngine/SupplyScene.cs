/*
 * Tracks whether the supply scene has finished loading. LoadStart clears isReady and sets the
 * manager's startFlag. LoadFinish hides loading, shows the top UI and sets isReady, which
 * SupplyAction polls before switching scenes.
 */
using UnityEngine;

using LegacyNodeCanvas;
using LegacyScriptActions;

using Nordatro;
using Menu;

namespace SupplyEngine 
{    
    public class SupplyScene : SingletonMonoBehaviour<SupplyScene>, ISceneRootEnable
    {
        [SerializeField] bool isReady;
        public bool IsReady
        {
            get { return isReady; }
        }

        public void LoadStart()
        {
            this.isReady = false;
            SupplySceneManager.Instance.startFlag = true;
        }

        public void LoadFinish()
        {
            SceneManager.SetLoading(false);
            
            SupplyMaker.Instance.UiTopEnable(true);
            this.isReady = true;
        }

        public void SetEnable(bool value)
        {
            // Enabling does nothing; disabling clears both startFlag and isReady.
            if(value == false)
            {
                SupplySceneManager.Instance.startFlag = value;
                isReady = value;
            }
        }
    }
}
