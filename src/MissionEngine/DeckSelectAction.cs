/*
 * Shows the deck panel for the mission in state and, when the panel is not prefabricated, fills it
 * over several updates. OnExecute hides the confirm panel, shows and sets up the deck panel, then
 * stores the MakeDeckSelect sequence. OnUpdate advances that sequence one step per update until it
 * ends, at which point state.DeckSelect has run and the panel is built from the user decks.
 */
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using Model;
using MissionEngine.UI;
using Model;
using UnityEngine;

namespace MissionEngine
{
  public class DeckSelectAction : MissionActionTask
  {
    private IEnumerator makeDeckSelect;

    protected override void OnExecute()
    {
      Mission mission = MissionScene.Data.FindMission(state.MissionId);
      MissionScene.UI.Confirm.SetActive(false);
      MissionScene.UI.Deck.SetActive(true);
      MissionScene.UI.Deck.Setup(mission);
      if (MissionScene.UI.Deck.Prefabricated)
      {
      }
      else
      {
        makeDeckSelect = MakeDeckSelect();
      }
    }

    protected override void OnUpdate()
    {
      // Clearing the field once MoveNext returns false stops any further stepping, and later
      // updates do nothing.
      if (makeDeckSelect != null && !makeDeckSelect.MoveNext())
      {
        makeDeckSelect = null;
      }
    }

    private IEnumerator MakeDeckSelect()
    {
      List<UserDeck> userDecks = MissionScene.Data.UserDecks;
      IEnumerator load = state.DeckSelect(userDecks);
      while (load.MoveNext()) yield return null;
      // Make runs only after state.DeckSelect's enumerator is exhausted, so the panel is built
      // after that step has fully run over the same list.
      MissionScene.UI.Deck.Make(userDecks);
    }
  }
}
