/*
 * Holds the total ranking screen's buttons, which only forward AreaRanking or FirstRankers events
 * to the state machine, plus a SetActive switch for its own object.
 */
using AreaBattle.Task;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    public class TotalRanking : MonoBehaviour
    {
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void OnAreaRanking()
        {
            AreaBattleManager.FSM.SendEvent(EventKey.AreaRanking);
        }

        public void OnFirstRankers()
        {
            AreaBattleManager.FSM.SendEvent(EventKey.FirstRankers);
        }
    }
}
