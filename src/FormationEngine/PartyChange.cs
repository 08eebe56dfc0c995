/*
 * Applies party-screen edits to DeckManager's shared decks, redraws the touched frames through the
 * PartyMaker singleton, and sends every deck to the server. ChangeWeapon swaps or moves weapons,
 * JobChange places a job, and AddPartyPair places a weapon with a compatible job; the last two act
 * at selectedPosition. DeckManager is updated first because the redraws read decks back from it.
 * ApiCall.UpdateUserDecks comes last so that the request carries the finished layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using Menu;
using Model;
using UnityEngine;

namespace FormationEngine
{
	// party画面で使用
	public class PartyChange : SingletonMonoBehaviour<PartyChange>
	{
		public bool firstEndFlag;
		/// <summary>
		/// Slot the player picked; JobChange and AddPartyPair act on it, so it has to be set before
		/// either is called.
		/// </summary>
		public PositionKey selectedPosition;

		public IEnumerator ChangeWeapon (ClientWeapon srcWeapon, ClientWeapon destWeapon)
		{
			if (!destWeapon.IsLost) {
				AudioManager.PlayWeaponVoice (destWeapon.userWeapon.weapon_id, 8, null);
			}
			// These flags and keys are read before anything is reassigned, so later steps use the
			// positions both weapons held at the start.
			var srcIndeckFlag = srcWeapon.inDeck;
			var destIndeckFlag = destWeapon.inDeck;
			var destDeckKey = new DeckKey (destWeapon.key.deckType, destWeapon.key.deckSequence);
			var srcDeckKey = new DeckKey (srcWeapon.key.deckType, srcWeapon.key.deckSequence);
			var srckey = srcWeapon.key;
			var destkey = destWeapon.key;

			// changeのidx
			DeckManager.userWeapons [destWeapon.userWeapon.id].inDeck = srcIndeckFlag;
			DeckManager.userWeapons [destWeapon.userWeapon.id].key = new PositionKey (srckey);
			DeckManager.SetWeapon (srckey, DeckManager.userWeapons [destWeapon.userWeapon.id]);
			// 破壊→作り直し
			SingletonMonoBehaviour<PartyMaker>.Instance
				.DestroyChild (SingletonMonoBehaviour<PartyMaker>.Instance.parentList [srckey].transform);
			StartCoroutine (SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakePartyFrameObject (DeckManager.GetDeck (srcDeckKey), srckey));

			var srcDeck = DeckManager.GetDeck (srcDeckKey);

			// If dest was in a deck, the two weapons trade places; otherwise src leaves the decks.
			// Example: src is at (1, 2, 1) and dest is outside any deck. Dest ends at (1, 2, 1),
			// and src ends at (0, 0, 0) with inDeck false.
			if (destIndeckFlag == true) {
				// changeされるidx
				DeckManager.userWeapons [srcWeapon.userWeapon.id].inDeck = destIndeckFlag;
				DeckManager.userWeapons [srcWeapon.userWeapon.id].key = new PositionKey (destkey);
				DeckManager.SetWeapon (destkey, DeckManager.userWeapons [srcWeapon.userWeapon.id]);
				// 破壊→作り直し
				SingletonMonoBehaviour<PartyMaker>.Instance
					.DestroyChild (SingletonMonoBehaviour<PartyMaker>.Instance.parentList [destkey].transform);
				// weaponCuttingFlag is false only while StartCoroutine runs MakePartyFrameObject
				// up to its first yield.
				SingletonMonoBehaviour<WeaponMaker>.Instance.weaponCuttingFlag = false;
				StartCoroutine (SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakePartyFrameObject (DeckManager.GetDeck (destDeckKey), destkey));
				SingletonMonoBehaviour<WeaponMaker>.Instance.weaponCuttingFlag = true;
				var destDeck = DeckManager.GetDeck (destDeckKey);
			} else {
				DeckManager.userWeapons [srcWeapon.userWeapon.id].inDeck = false;
				DeckManager.userWeapons [srcWeapon.userWeapon.id].key = new PositionKey (0, 0, 0);
			}

			// If either original key is slot (1, 1, 1), the other weapon's weapon_id becomes
			// GameData.AssistantWeaponId; src's key is checked first.
			var assistantKey = new PositionKey (1, 1, 1);
			if (srckey.Equals (assistantKey)) {
				GameData.AssistantWeaponId = destWeapon.userWeapon.weapon_id;
			} else if (destkey.Equals (assistantKey)) {
				GameData.AssistantWeaponId = srcWeapon.userWeapon.weapon_id;
			}

			// memory
			if (srckey.position == 1) {
				// If src's slot was position 1, dest's mature value is shown as the deck level;
				// otherwise, if dest's slot was, src's value is shown. This only applies to decks
				// that have a party object in PartyMaker.
				if (SingletonMonoBehaviour<PartyMaker>.Instance.partyList.ContainsKey (srcDeckKey)) {
					var party = SingletonMonoBehaviour<PartyMaker>
						.Instance.partyList [srcDeckKey].GetComponent<PartyObject> ();
					party.Setup (srcDeckKey.Type, srcDeckKey.Sequence, destWeapon.userWeapon.mature);
				}
			} else if (destkey.position == 1) {
				if (SingletonMonoBehaviour<PartyMaker>.Instance.partyList.ContainsKey (destDeckKey)) {
					var party = SingletonMonoBehaviour<PartyMaker>.Instance.partyList [destDeckKey]
						.GetComponent<PartyObject> ();
					party.Setup (destDeckKey.Type, destDeckKey.Sequence, srcWeapon.userWeapon.mature);
				}
			}

			// One request carries every deck converted by PartyMaker.DeckConvertAll.
			ApiCall.UpdateUserDecks (SingletonMonoBehaviour<PartyMaker>.Instance.DeckConvertAll (), 
				v => SceneFront.TryShowLoading (false, true));

			// Everything above runs before this first yield, so the change is complete when the
			// caller's StartCoroutine returns.
			yield return null;
		}

		public void JobChange (ClientJob srcJob, ClientJob destJob)
		{
			var pkey = SingletonMonoBehaviour<PartyChange>.Instance.selectedPosition;
			var deck = DeckManager.UserDecks [new DeckKey (pkey)];

			// A non-null key means destJob already sits elsewhere in the selected deck. srcJob
			// goes into that slot, so the two jobs trade places.
			if (destJob.IsSameDeck (pkey) != null) {
				var key = destJob.IsSameDeck (pkey);
				DeckManager.RemoveJob (key);
				DeckManager.SetJob (key, srcJob);
				SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck (key);
			} else {
				
			}
			DeckManager.RemoveJob (pkey);
			DeckManager.SetJob (pkey, destJob);
			SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck (pkey);
			ApiCall.UpdateUserDecks (SingletonMonoBehaviour<PartyMaker>.Instance.DeckConvertAll (),
				v => SceneFront.TryShowLoading (false, true));
		}

		public IEnumerator AddPartyPair (ClientWeapon selectedWeapon)
		{
			DeckManager.sourceId = 0;
			var selectedDkey = new DeckKey (selectedPosition.deckType, selectedPosition.deckSequence);
			var selectedPKey = new PositionKey (selectedPosition);

			var job = DeckManager.GetCompatibleJob (selectedPKey, selectedWeapon.userWeapon.weapon.weapon_type_id);

			// A weapon already in a slot leaves it, and that slot is refilled with whatever
			// GetOutsideWeapon returns and then redrawn.
			if (!selectedWeapon.key.IsBlank) {

				// 移す武器idxキー
				var destPKey = selectedWeapon.key;

				// 選択したフレームにはいっている武器
				var weapon = DeckManager.GetOutsideWeapon (selectedWeapon);
				DeckManager.RemoveWeapon (destPKey);
				DeckManager.SetWeapon (destPKey, weapon);

				SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck (destPKey);
			}

			DeckManager.SetWeapon (selectedPosition, selectedWeapon);
			DeckManager.SetJob (selectedPosition, job);
			SingletonMonoBehaviour<WeaponMaker>.Instance.weaponCuttingFlag = false;

			// After Rebuild, all three positions of the deck are redrawn, not just the selected
			// one.
			var pKey1 = new PositionKey (selectedPKey.deckType, selectedPKey.deckSequence, 1);
			var pKey2 = new PositionKey (selectedPKey.deckType, selectedPKey.deckSequence, 2);
			var pKey3 = new PositionKey (selectedPKey.deckType, selectedPKey.deckSequence, 3);

			DeckManager.UserDecks [selectedDkey].Rebuild ();
			SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck (pKey1);
			SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck (pKey2);
			SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.MakeDeck (pKey3);
			SingletonMonoBehaviour<WeaponMaker>.Instance.weaponCuttingFlag = true;

			// memory
			if (selectedPKey.position == 1) {
				if (SingletonMonoBehaviour<PartyMaker>.Instance.partyList.ContainsKey (selectedDkey)) {
					var party = SingletonMonoBehaviour<PartyMaker>
						.Instance.partyList [selectedDkey].GetComponent<PartyObject> ();
					party.Setup (selectedDkey.Type, selectedDkey.Sequence, selectedWeapon.userWeapon.mature);
				}
			}
			ApiCall.UpdateUserDecks (SingletonMonoBehaviour<PartyMaker>.Instance.DeckConvertAll (), 
				v => SceneFront.TryShowLoading (false, true));
			yield return null;
		}
	}
}
