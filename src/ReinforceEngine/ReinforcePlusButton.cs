/*
 * Updates the plus button on every frame and handles its press, which raises the target level of
 * the selected weapon on the shared ReinforceMaker. The button is only enabled in the Execute
 * status when the cost of one more level is affordable and the level limit has not been reached. A
 * press plays a sound and starts the buff effect, then advances nextLevel, recalculates cost and
 * redraws the next column.
 */
using Nordatro;
using UnityEngine;
using Menu;

namespace ReinforceEngine
{
    public class ReinforcePlusButton : MonoBehaviour
    {

        [SerializeField]
        SelectAfterEffect effect;

        void Update()
        {
            // nextCost is the cost of raising the weapon from currentLevel to nextLevel + 1. The
            // button is disabled if that cost is above the ruby balance, if nextLevel has reached
            // max_level, if the balance is 0, or if the effect's status is not enabled.
            if (Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.CurrentStatus == "Execute" && Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon != null)
            {
                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextCost = ReinforceCost.GetCost(Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.userWeapon.weapon.rarity,
                                                                                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.currentLevel,
                                                                                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel + 1);

                if (Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextCost > UserManager.ruby || Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.userWeapon.max_level <= Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel ||
                    UserManager.ruby == 0 || !effect.IsStatusEnable)
                {
                    GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    GetComponent<UIButton>().isEnabled = true;
                }

            }
        }

        public void OnPressButton()
        {
            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.Kyokamaseki);

            StartCoroutine(effect.BuffEffectStart());

            Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel++;

            // This comparison uses cost as it stood before this press, because cost is only
            // recalculated for the new nextLevel on the next statement.
            if (Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.cost > UserManager.ruby)
            {
                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel--;
            }

            Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.cost = ReinforceCost.GetCost(Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.userWeapon.weapon.rarity,
                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.currentLevel, Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel);


            Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.UpdateValues();
        }

    }
}
