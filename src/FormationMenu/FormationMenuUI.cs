/*
 * The formation menu canvas. It toggles itself together with its UI camera, plays the reverse
 * animation when leaving, and sends scene events for back, blacksmith work, formation and materia.
 */
using UnityEngine;

namespace FormationMenu
{
    using Nordatro;
    using Nordatro.UI;
    
    public class FormationMenuUI : MonoBehaviour
    {
        [SerializeField]
        GameObject uiCamera     = null;
        [SerializeField]
        Animator animator       = null;
        [SerializeField]
        UIScrollRect scrollRect = null;


        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            gameObject.SetActive(value);

            // On show, the reverse flag is cleared and the scroll content is put back at the
            // origin.
            if(value)
            {
                SetReverse(false);
                scrollRect.content.anchoredPosition = Vector3.zero;
            }
        }

        public void SetReverse(bool value)
        {
            // The parameter is only set while the animator is active and enabled; otherwise the
            // call is skipped.
            if(animator.isActiveAndEnabled){ animator.SetBool("reverse", value); }
        }


        public void OnBackButton()
        {
            SetReverse(true);
            SceneManager.TrySendEvent(SceneSendKey.Home);
        }

        public void OnReinforce()
        {
            // OpenSceneType is called before the Blacksmith event, and the remodel button does the
            // same with only the WorkType changed.
            Blacksmith.BlacksmithManager.OpenSceneType(Blacksmith.WorkType.Reinforce);

            SceneManager.TrySendEvent(SceneSendKey.Blacksmith);
            SceneFront.TryShowLoading();
        }
        public void OnRemodel()
        {
            Blacksmith.BlacksmithManager.OpenSceneType(Blacksmith.WorkType.Remodel);

            SceneManager.TrySendEvent(SceneSendKey.Blacksmith);
            SceneFront.TryShowLoading();
        }
        public void OnFormation()
        {
            SceneManager.TrySendEvent(SceneSendKey.Formation);
            SceneFront.TryShowLoading();
        }

        public void OnMateria()
        {
            SceneManager.TrySendEvent(SceneSendKey.Materia);
            SceneFront.TryShowLoading();
        }
    }
}
