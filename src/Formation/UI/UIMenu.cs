/*
 * Button handlers on the formation menu that leave for other scenes through
 * SceneManager.TrySendEvent.
 */
using UnityEngine;

namespace Formation.UI
{
    using Nordatro;

    using Note;
    using Note.UI;

    using Materia;

    using Model;

    public class UIMenu : MonoBehaviour
    {
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Hands the selected deck's sequence to NoteData before switching to the Note scene. If no
        /// deck exists at that index, nothing happens.
        /// </summary>
        public void NoteButton()
        {
            var index       = FormationManager.State.DeckIndex;
            var userDeck    = FormationManager.Data.GetSortUserDeck(index);
            if(userDeck == null){ return; }

            NoteData.EditDeckSequence = userDeck.sequence;
            SceneManager.TrySendEvent(SceneSendKey.Note);
        }
        public void MaterialButton()
        {
            // Records Formation as the Materia scene's back key before the switch.
            MateriaManager.BackKey = SceneSendKey.Formation;
            SceneManager.TrySendEvent(SceneSendKey.Materia);
        }
    }
}
