/*
 * Fetches the user's deck data through ApiCall and rebuilds DeckManager's weapon, job and deck
 * caches from the callback, then raises FlagManager.IsUserDeckLoaded. The coroutine yields once
 * and ends whether or not the callback has run yet, so callers poll the flag instead of waiting on
 * the coroutine.
 */
using UnityEngine;
using System.Collections;
using Model;
using Menu;

using System.Collections.Generic;

namespace FormationEngine
{
    public class PartyDataLoad
    {
        public IEnumerator ParallelLoad(bool useJob)
        {
            //データ取ってきます！
            ApiCall.GetUserDeckData(deckData =>
            {
                //武器ユーザーデータごとに処理
                DeckManager.userWeapons.Clear();
                foreach (UserWeapon uw in deckData.user_weapons)
                {
                    var setWeapon = new ClientWeapon(uw);
                    DeckManager.userWeapons[uw.id] = setWeapon; //いれちゃいます!!
                }
                DeckManager.userJobs.Clear();
                foreach (UserJob uj in deckData.user_jobs)
                {
                    var setJob = new ClientJob(uj);
                    DeckManager.userJobs[uj.id] = setJob;
                }
                DeckManager.DeckClear();
                foreach (UserDeck ud in deckData.user_decks)
                {
                    var setDeck = new ClientDeck(ud, ud.user_jobs, ud.user_weapons);
                    var setDeckKey = new DeckKey(ud.deck_type, ud.sequence);
                    DeckManager.SetDeck(setDeckKey, setDeck);
                }
                // Set last, so anything polling the flag sees it only after all three caches have
                // been rebuilt.
                FlagManager.IsUserDeckLoaded = true;
            });
            yield return null;
        }
    }
}
