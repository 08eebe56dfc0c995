/*
 * Tracks three flags for the war-room scene root: LoadStart marks loading as started and not
 * ready, LoadFinish marks it ready, and disabling through SetEnable clears both load flags.
 */
using Nordatro;
using UnityEngine;

namespace WarRoom
{
    public class WarRoomScene : MonoBehaviour, ISceneRootEnable
    {
        [SerializeField] private bool isLoad;
        public bool IsLoad { get { return isLoad; } }

        [SerializeField] private bool isReady;
        public bool IsReady { get { return isReady; } }

        [SerializeField] private bool isEnable;
        public bool IsEnable { get { return isEnable; } }

        public void LoadStart() { isLoad = true; isReady = false; }
        public void LoadFinish() { isReady = true; }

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
