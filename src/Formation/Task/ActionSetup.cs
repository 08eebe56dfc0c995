/*
 * Applies the pending weapon and job choices from the blackboard to the deck at DeckIndex. It then
 * sends all decks to the server and waits for the reply. The work runs as a coroutine stepped once
 * per OnUpdate while the loading screen shows, and the task ends when it finishes.
 */
using Nordatro;
using Model;
using System.Collections;

namespace Formation.Task
{
    public class ActionSetup : FormationActionTask
    {
        private IEnumerator enumerator = null;

        protected override string info
        {
            get
            {
                return "Setup";
            }
        }

        protected override void OnExecute()
        {
            base.OnExecute();

            SceneFront.TryShowLoading(true, true);

            enumerator = DeckSetup();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null && !enumerator.MoveNext()) { enumerator = null; }

            if (enumerator == null) { EndAction(); }
        }

        #region private method

        IEnumerator DeckSetup()
        {
            var data = FormationManager.Data;
            var fsm = FormationManager.State;
            var uDeck = data.GetSortUserDeck(fsm.DeckIndex);

            // With no deck at the index, the coroutine ends without changing DeckData or calling
            // the API.
            if (uDeck == null) { yield break; }

            // A positive id enters the weapon into the slot, a negative id clears the slot, and
            // zero leaves it unchanged. For example, WeaponId -1 at position 3 empties slot 3.
            if (0 < fsm.WeaponId)
            {
                DeckData.EntryWeapon(uDeck.sequence, fsm.WeaponPosition, fsm.WeaponId);
                var uWeapon = DeckData.UserWeapon(fsm.WeaponId);
                // The voice plays only for a weapon that was found and is not lost.
                if (uWeapon != null && !uWeapon.IsLost())
                {
                    // 武器を入れ替えたら音声再生
                    Nordatro.WeaponVoice.Play(uWeapon.weapon_id, 8, true);
                }
            }
            else if (fsm.WeaponId < 0)
            {
                DeckData.Remove(uDeck.sequence, fsm.WeaponPosition);
            }

            if (0 < fsm.JobId)
            {
                // Jobs follow the same sign rule as weapons, using JobPosition as the slot.
                DeckData.EntryJob(uDeck.sequence, fsm.JobPosition, fsm.JobId);
            }
            else if (fsm.JobId < 0)
            {
                DeckData.Remove(uDeck.sequence, fsm.JobPosition);
            }

            // Runs after every edit and before CreateApiData builds the request from DeckData.
            DeckData.SafeData();

            EmptyResponse empty = null;
            ApiCall.UpdateUserDecks(DeckData.CreateApiData(), res =>
            {
                empty = res;

                // ここではシーンモードは変更しない
            });

            // Polls once per update until the callback stores the response.
            while (empty == null) { yield return null; }
        }

        #endregion private method
    }
}
