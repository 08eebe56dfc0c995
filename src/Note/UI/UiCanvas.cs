/*
 * Main note canvas holding the Page. SetActive toggles the canvas together with its camera, and
 * BackButton returns to the formation scene.
 */
using Nordatro;
using UnityEngine;

namespace Note.UI
{
    public class UICanvas : MonoBehaviour
    {
        [SerializeField]
        private GameObject uiCamera;

        [SerializeField]
        private Page page;

        public Page Page
        {
            get
            {
                return page;
            }
        }

        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }

        public void BackButton()
        {
            // デッキが選択されていたら
            if (0 < NoteManager.State.DeckSequence)
            {
                // A sequence of 0 or below means no deck is chosen, and the formation's initial
                // deck is then left unchanged.
                Formation.FormationManager.InitialDeckSequence = NoteManager.State.DeckSequence;
            }
            SceneManager.TrySendEvent(SceneSendKey.Formation);
        }
    }
}
