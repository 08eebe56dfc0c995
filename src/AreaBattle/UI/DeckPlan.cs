/*
 * Fills each partner slot from the user deck. Slot i gets the job and weapon entries found by
 * TryFindIndex(i), with 0 passed as the id when an entry is missing.
 */
using UnityEngine;

namespace AreaBattle.UI
{
    public class DeckPlan : MonoBehaviour
    {
        [SerializeField]
        private DeckPartner[] partners;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            var deck = AreaBattleManager.Data.UserDeck;

            for (int i = 0; i < partners.Length; i++)
            {
                var job = deck.user_jobs.TryFindIndex(i);
                var weapon = deck.user_weapons.TryFindIndex(i);
                partners[i].Setup(i,
                    job == null ? 0 : job.job_id,
                    weapon == null ? 0 : weapon.weapon_id);
            }
        }
    }
}
