/*
 * UI controller for the formation menu. Each button handler records which scene comes next, turns
 * the Show animation off and calls FadeOut, which sends the scene event for that choice. It drives
 * two animator bools, Show and Standby, and toggles the root object and back button together.
 */
using UnityEngine;
using Nordatro;
using ReinforceEngine;

namespace FormationMenuEngine
{
    public class FormationMenuUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private GameObject backButtonObject;
        [SerializeField]
        private CanvasGroup canvasGroup;



        private enum NextScene
        {
            Reinforce,
            Remodel,
            Formation
        }

        /// <summary>
        /// Set by OnReinforce, OnRemodel or OnFormation just before FadeOut reads it; until one of
        /// them runs it holds the enum default, Reinforce.
        /// </summary>
        private NextScene nextScene;

        public void RootActive(bool value)
        {
            rootObject.SetActive(value);
            backButtonObject.SetActive(value);
        }

        public void OnFadeIn()
        {
           
        }

        public void FadeOut()
        {
            // Reinforce and Remodel both send the Reinforce scene event and differ only in
            // ReinforceScene.IsReinforce, which is assigned before the event goes out.
            switch (nextScene)
            {
                case NextScene.Reinforce:
                    SingletonMonoBehaviour<ReinforceScene>.Instance.IsReinforce = true;
                    SceneManager.TrySendEvent(SceneSendKey.Reinforce);
                    break;

                case NextScene.Remodel:
                    SingletonMonoBehaviour<ReinforceScene>.Instance.IsReinforce = false;
                    SceneManager.TrySendEvent(SceneSendKey.Reinforce);
                    break;

                case NextScene.Formation:
                    SceneManager.TrySendEvent(SceneSendKey.Party);
                    break;
            }
            StandbyAnimationEnable(false);
            AnimationEnable(false);
        }

        /// <summary>
        /// Returns Home with the standby animation on, whereas FadeOut turns both the Standby and
        /// Show bools off.
        /// </summary>
        public void OnBackButton() 
        {
            StandbyAnimationEnable(true);
            AnimationEnable(false);
            SceneManager.TrySendEvent(SceneSendKey.Home);
        }

        public void AnimationEnable(bool value)
        {
            animator.SetBool("Show", value);
        }

        public void StandbyAnimationEnable(bool value)
        {
            animator.SetBool("Standby", value);
        }

        public void OnReinforce()
        {
            nextScene = NextScene.Reinforce;
            AnimationEnable(false);
            FadeOut();
        }

        public void OnRemodel()
        {
            nextScene = NextScene.Remodel;
            AnimationEnable(false);
            FadeOut();
        }

        public void OnFormation()
        {
            nextScene = NextScene.Formation;
            AnimationEnable(false);
            FadeOut();
        }
        
    }
}
