/*
 * Three flags record the scene's load lifecycle. LoadStart marks loading begun but not ready,
 * LoadFinish marks it ready, and SetEnable(false) clears both so that a later enable must load
 * again.
 */
using UnityEngine;

using Nordatro;

namespace Materia
{
    /// <summary>記憶錬成シーン</summary>
    public class MateriaScene : MonoBehaviour, ISceneRootEnable
    {
        [SerializeField]
        private bool isLoad;
        [SerializeField]
        private bool isReady;
        [SerializeField]
        private bool isEnable;

        public bool IsLoad { get { return isLoad; } }
        public bool IsReady { get { return isReady; } }
        public bool IsEnable { get { return isEnable; } }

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
            // Disabling the scene also resets the load flags, so IsLoad and IsReady are false
            // until LoadStart and LoadFinish run again.
            if (!value)
            {
                isLoad = false;
                isReady = false;
            }
        }
    }
}
