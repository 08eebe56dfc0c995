/*
 * Shows one reward content as an icon with an optional count. Setup chooses where the sprite comes
 * from by content_type, and shows "x" plus the quantity only when it is more than one.
 */
using Global.UI;
using Nordatro;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    /// <summary>
    /// 報酬アイコン.
    /// </summary>
    public class RewardIcon : MonoBehaviour
    {
        [SerializeField]
        private Image uiSprite;
        [SerializeField]
        private Text uiCount;
        
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
        
        public void Setup(PvpRankingRewardContent reward)
        {
            uiCount.gameObject.SetActive(false);
            
            // 報酬のアイコンはタイプによって読み込む場所が違うので分岐.
            if(reward.content_type == "Item")
            {
                // Types are compared as exact strings; any type other than Item, Weapon or Job
                // leaves the previous sprite in place.
                uiSprite.sprite =  AssetLoad.ItemIcon.GetIcon(reward.content_texture_id);
            }
            if(reward.content_type == "Weapon")
            {
                uiSprite.sprite = AreaBattleManager.Asset.WeaponStandS1ToSprite(reward.content_texture_id);
            }
            if(reward.content_type == "Job")
            {
                uiSprite.sprite = AreaBattleManager.Asset.NPCCircleToSprite(reward.content_texture_id);
            }

            // Example: a quantity of 3 shows "x3"; a quantity of 1 or less keeps the count hidden.
            if(1 < reward.quantity)
            {
                uiCount.gameObject.SetActive(true);
                uiCount.text = "x" + reward.quantity.ToString();
            }
        }
    }
}
