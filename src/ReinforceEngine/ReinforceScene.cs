/*
 * Holds the reinforce scene's ready and enabled flags for the ISceneRootEnable interface.
 * LoadStart clears isReady and raises the manager's reinforceStartFlag. LoadFinish turns off the
 * loading state and marks the scene ready.
 */
using Nordatro;
using UnityEngine;

namespace ReinforceEngine
{
    public class ReinforceScene : SingletonMonoBehaviour<ReinforceScene>, ISceneRootEnable
    {
        [SerializeField]
        bool isReady;
        [SerializeField]
        bool isEnable;
        [SerializeField]
        bool isReinforce;

        public bool IsReady
        {
            get
            {
                return isReady;
            }
        }

        public bool IsEnable
        {
            get
            {
                return isEnable;
            }
        }

        public bool IsReinforce
        {
            set
            {
                isReinforce = value;
            }
            get
            {
                return isReinforce;
            }
        }
        public void LoadStart()
        {
            isReady = false;

            Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.reinforceStartFlag = true;
        }

        public void LoadFinish()
        {
            SceneManager.SetLoading(false);

            isReady = true;
        }

        /// <summary>
        /// Enabling only stores the flag. Disabling also clears the manager's reinforceStartFlag
        /// and isReady, so LoadFinish must run again before IsReady returns true.
        /// </summary>
        public void SetEnable(bool value)
        {
            isEnable = value;

            if (!value)
            {
                Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.reinforceStartFlag = value;

                isReady = value;
            }
        }
    }
}
