/*
 * Updates the minus button on every frame and handles its press. It is enabled only while the
 * shared ReinforceMaker's nextLevel is above currentLevel. A press lowers nextLevel by one level,
 * recalculates the cost for the range from currentLevel to nextLevel, and redraws the next column.
 */
using Nordatro;
using Menu;
using UnityEngine;

namespace ReinforceEngine
{
    public class ReinforceMinusButton : MonoBehaviour
    {
        void Update()
        {
            if (Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.currentLevel >= Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel)
            {
                GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                GetComponent<UIButton>().isEnabled = true;
            }
        }

        public void OnPressButton()
        {
            // For example, with currentLevel 5 and nextLevel 7, a press sets nextLevel to 6 and
            // cost to GetCost(rarity, 5, 6). When the two levels are equal, the cost is simply set
            // to 0.
            if (Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel > Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.currentLevel)
            {
                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel--;

                if (Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.currentLevel > Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel)
                {
                    Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel++;
                }

                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.cost = ReinforceCost.GetCost(Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.userWeapon.weapon.rarity,
                    Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.currentLevel, Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel);


            }
            else if (Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel == Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.currentLevel)
            {
                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.cost = 0;
            }

            Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.UpdateValues();
        }
    }
}
