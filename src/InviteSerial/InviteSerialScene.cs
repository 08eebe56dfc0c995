/*
 * Tracks the invite-serial scene's lifecycle with three flags. LoadStart sets loading and clears
 * ready, and LoadFinish sets ready. SetEnable(false) clears both, as well as disabling.
 */
using UnityEngine;
using Nordatro;

namespace InviteSerial
{
    public class InviteSerialScene : MonoBehaviour, ISceneRootEnable
    {
        [SerializeField]
        private bool isLoad = false;
        [SerializeField]
        private bool isReady = false;
        [SerializeField]
        private bool isEnable = false;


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
        /// Called from InviteSerialAction; ActionStandby waits for IsLoad to become true before
        /// ending.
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

            // Disabling resets loading and ready, so the next entry must pass through LoadStart
            // and LoadFinish again.
            if (!value)
            {
                isLoad = false;
                isReady = false;
            }
        }
    }
}
