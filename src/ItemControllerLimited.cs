/*
 * Shows at most max items in an InfiniteScroll and hides the rest, and sizes the content for
 * exactly max items.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.EventSystems;




[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerLimited : UIBehaviour, IInfiniteScrollSetup
{
	[Range(1,999)]
	[SerializeField] private int max = 30;
	
	/// <summary>
	/// Registers the item callback, makes the parent ScrollRect elastic and sets the content height
	/// to itemScale times max.
	/// </summary>
	public void OnPostSetupItems()
	{
		var iScroll = GetComponent<InfiniteScroll>();

		// OnUpdateItemを登録
		iScroll.onUpdateItem.AddListener(OnUpdateItem);

		// Scrollの設定
		{
			// Movement TypeをElasticに
			GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;

			// 大きさ
			var siz = GetComponent<RectTransform>().sizeDelta;
			// For example, itemScale 100 and max 30 give a height of 3000.
			siz.y = iScroll.itemScale * max;
			GetComponent<RectTransform>().sizeDelta = siz;
		}
	}
	
	public void OnUpdateItem(int itemCount, GameObject obj)
	{
		// Indexes below zero or at max and above are hidden, so only indexes 0 to max-1 stay
		// visible.
		if (itemCount < 0 || itemCount >= max)
		{
			obj.SetActive(false);
		}
		else
		{
			obj.SetActive(true);
		}
	}
}
