/*
 * Singleton that prepares and plays the speed-repair effect, then returns the repair scene to data
 * loading.
 */
using System.Collections;
using Nordatro;
using UnityEngine;
using UnityEngine.Serialization;

namespace RepairEngine
{
    public class RepairEffectController : SingletonMonoBehaviour<RepairEffectController>
    {
        [SerializeField] private GameObject effectCamera;
        [SerializeField] private GameObject receiver;
        [SerializeField] private UITexture effectBackgroundTexture;
        [SerializeField, FormerlySerializedAs("camera")] private Camera repairCamera;

        [SerializeField] private GameObject effectRoot;
        [SerializeField] private SpeedRepairEffect effect;

        public bool cranStayFlag;
        public bool setupDoneFlag;

        public IEnumerator EffectSetup()
        {
            yield return null;
            effect.Setup();
        }

        public void EffectStart()
        {
            // Passes ToTopState as an unstarted enumerator; the effect decides when to run it.
            effect.EffectStart(ToTopState());
        }

        public void EffectRootEnable(bool value)
        {
            effectRoot.SetActive(value);
        }
        
        public void FriendlyEffectStart()
        {
            StartCoroutine(ToTopState());
        }

        /// <summary>
        /// Closes the object window, waits 0.1 s, then sends the DataLoad event;
        /// FriendlyEffectStart runs this without the effect.
        /// </summary>
        private IEnumerator ToTopState()
        {
            SingletonMonoBehaviour<RepairMaker>.Instance.ObjectsWindowTween(false, () => { });
            yield return new WaitForSeconds(0.1f);
            SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.DataLoad);
        }
    }
}
