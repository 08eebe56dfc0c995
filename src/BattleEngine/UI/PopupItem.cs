/*
 * Fills one reward popup row with an item icon, a job circle or neither, plus the reward's name
 * and count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class PopupItem : MonoBehaviour
	{	
		[SerializeField] private Image itemIcon;
		[SerializeField] private RawImage jobIcon;
		[SerializeField] private Text itemName;
		[SerializeField] private Text count;

		//================================================================================
		//表示
		public void Setup(ResultReward reward)
		{
			itemIcon.gameObject.SetActive(false);
			jobIcon.gameObject.SetActive(false);

			// A positive item id wins. The job icon shows only when the item id is not positive
			// and the job id is, and both icons start hidden.
			if (0 < reward.ItemId)
			{
				itemIcon.gameObject.SetActive(true);
				itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(reward.ItemId);
				itemIcon.SetNativeSize();
			}
			else if (0 < reward.JobId)
			{
				jobIcon.gameObject.SetActive(true);
				jobIcon.texture = BattleManager.Asset.PartnerCircle(reward.JobId);
				jobIcon.SetNativeSize();
			}

			itemName.text = reward.Name;
			count.text = "x" + reward.Count;
		}
	}
}
