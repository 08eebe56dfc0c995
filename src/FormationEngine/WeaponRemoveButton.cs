/*
 * Clears the weapon and job from the selected party slot, rebuilds that deck, redraws all three of
 * its slot frames, and resets the page using the first slot's mature value. It then uploads every
 * deck and returns the formation scene to Top.
 */
using UnityEngine;
using Menu;
using Nordatro;

namespace FormationEngine
{
	public class WeaponRemoveButton : MonoBehaviour 
	{
		private ClientJob job;

		void OnClick()
		{
			// Both list makers' root coroutines are stopped before the deck is changed.
			SingletonMonoBehaviour<WeaponMaker>.Instance.StopRootCoroutine();
			SingletonMonoBehaviour<JobMaker>.Instance.StopRootCoroutine();
			var deckKey = new DeckKey(SingletonMonoBehaviour<PartyChange>.Instance.selectedPosition);
			var selectedKey = new PositionKey(SingletonMonoBehaviour<PartyChange>.Instance.selectedPosition);
			DeckManager.RemoveWeapon(selectedKey);
			DeckManager.RemoveJob(selectedKey);
			DeckManager.UserDecks[deckKey].Rebuild();
			var key1 = new PositionKey(selectedKey.deckType,selectedKey.deckSequence,1);
			var key2 = new PositionKey(selectedKey.deckType,selectedKey.deckSequence,2);
			var key3 = new PositionKey(selectedKey.deckType,selectedKey.deckSequence,3);
			// selectedKey shares type and sequence with key1 to key3, so its slot gets one more
			// MakeDeck call after these three.
			SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck(key1);
			SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck(key2);
			SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck(key3);

			SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck(selectedKey);

			PartyObject p = SingletonMonoBehaviour<PartyMaker>.Instance.partyList[deckKey].GetComponent<PartyObject>();
			// When position 1 was cleared and key1 holds no weapon, 0 is passed. For any other
			// position, key1 must still hold a weapon, or the lookup throws.
			if(selectedKey.position == 1)
			{
				if(SingletonMonoBehaviour<PartyMaker>.Instance.partyList.ContainsKey(deckKey))
				{
					if(DeckManager.UserDecks[deckKey].weapons.ContainsKey(key1))
					{
						var m = DeckManager.UserDecks[deckKey].weapons[key1].userWeapon.mature;
						p.Setup(deckKey.Type,deckKey.Sequence,m);
					}
					else
					{
						p.Setup(deckKey.Type,deckKey.Sequence,0);
					}
				}
				else
				{
					p.Setup(deckKey.Type,deckKey.Sequence,DeckManager.UserDecks[deckKey].weapons[key1].userWeapon.mature);
				}
			}
			else
			{
				p.Setup(deckKey.Type,deckKey.Sequence,DeckManager.UserDecks[deckKey].weapons[key1].userWeapon.mature);
			}

			// Sends every deck converted by DeckConvertAll, with a null callback; Top is sent
			// without waiting for the reply.
			ApiCall.UpdateUserDecks(SingletonMonoBehaviour<PartyMaker>.Instance.DeckConvertAll(), null);

			SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.Top);
		}
	}
}
