/*
 * Scene-wide singleton that lets other code switch the reinforce screen's cameras, receivers and
 * cut-ins on and off. ReinforceEffect hands CallExecute to the level-up cut-in, and when the
 * cut-in calls it back, ToExecute waits, destroys the cut-in effects and then sends the Execute
 * scene event.
 */
namespace ReinforceEngine
{
    using System.Collections;
    using ReinforceEngine.Execute;
    using UI.Deck;
    using UnityEngine;
    using Nordatro;

    public class ObjectController : SingletonMonoBehaviour<ObjectController>
    {
        #region Public Variables

        public GameObject sortCamera;
        public GameObject sortWindow;
        public GameObject effectCamera;

        [SerializeField]
        private GameObject generalReceiverObject;
        [SerializeField]
        private GameObject sortReceiverObject;
        [SerializeField]
        private CutinLevelUp cutinEffect;
        [SerializeField]
        private Ridy ridy;

        #endregion

        #region Public Methods

        public void RidyCutin()
        {
            // An empty callback is passed, so nothing runs after this cut-in ends.
            this.ridy.CutIn(() => {});
        }

        public void SortCameraActive(bool flag)
        {
            this.sortCamera.SetActive(flag);
        }

        /// <summary>
        /// Opening turns the sort camera on and plays the window tween forward. Closing plays the
        /// tween in reverse and turns the camera off 0.2 seconds later, so the window is still
        /// drawn while it slides out.
        /// </summary>
        public void SortStart(bool value)
        {
            if (value)
            {
                this.StartCoroutine(this.SetCamera(value, 0));
                this.sortWindow.GetComponent<TweenPosition>().PlayForward();
            } else
            {
                TweenPosition component = this.sortWindow.GetComponent<TweenPosition>();
                component.PlayReverse();
                this.StartCoroutine(this.SetCamera(value, 0.2f));
            }
        }

        private IEnumerator SetCamera(bool value, float wait)
        {
            yield return new WaitForSeconds(wait);
            this.sortCamera.SetActive(value);
        }

        public void EffectCameraEnabled(bool value)
        {
            this.effectCamera.SetActive(value);
        }

        public void ReinforceEffect()
        {
            this.cutinEffect.EffectStart(this.CallExecute);
        }

        private void CallExecute(CutinLevelUp cutin)
        {
            this.StartCoroutine(this.ToExecute(cutin));
        }

        /// <summary>
        /// Execute is sent only after DestroyEffects has finished, because that coroutine is
        /// awaited with yield return.
        /// </summary>
        private IEnumerator ToExecute(CutinLevelUp cutin)
        {
            yield return new WaitForSeconds(0.2f);
            yield return this.StartCoroutine(cutin.DestroyEffects());
            SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.Execute);
        }

        public void ReceiverActive(bool value)
        {
            this.generalReceiverObject.SetActive(value);
        }

        public void SortReceiverActive(bool value)
        {
            this.sortReceiverObject.SetActive(value);
        }

        #endregion
    }
}
