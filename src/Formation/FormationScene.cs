/*
 * Tracks the formation scene's load lifecycle with three flags. LoadStart raises IsLoad and clears
 * IsReady. LoadFinish sets IsReady once the deck data is stored. SetEnable records whether the
 * scene root is enabled, and disabling it also clears both load flags so the next entry must load
 * again.
 */
using Nordatro;
using UnityEngine;

namespace Formation
{
    public class FormationScene : MonoBehaviour, ISceneRootEnable
    {
        #region member

        [SerializeField]
        private bool isLoad;
        [SerializeField]
        private bool isReady;
        [SerializeField]
        private bool isEnable;

        #endregion member

        #region property

        public bool IsLoad { get { return isLoad; } }
        public bool IsReady { get { return isReady; } }
        public bool IsEnable { get { return isEnable; } }

        #endregion property

        #region public method 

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
            if (!value)
            {
                // Clearing both flags leaves the scene neither enabled nor loading, which is the
                // case ConditionStandby tests for.
                isLoad = false;
                isReady = false;
            }
        }

        #endregion public method
    }
}
