/*
 * Fills one reward slot. It looks up the item's icon sprite by ID, sizes it natively, and shows a
 * question-mark overlay when asked.
 */
using AssetLoad;
using UnityEngine;
using UnityEngine.UI;

namespace MissionEngine
{
	public class ConfirmItem : MonoBehaviour
	{
		[SerializeField]
		private Image itemIcon;
		[SerializeField]
		private Image question;

		public void Setup(int itemId, bool isQuestion)
		{
			itemIcon.sprite = ItemIcon.GetIcon(itemId);
			itemIcon.SetNativeSize();
			question.gameObject.SetActive(isQuestion);
		}
	}
}
