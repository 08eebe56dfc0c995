using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 無限スクロール: a few copies of itemBase are laid out one after another and, as the content
/// scrolls, the copy that leaves one end moves to the other end and is given its new index through
/// onUpdateItem. Setup gives the number of entries; the content is sized to hold them all.
/// </summary>
public class InfiniteScroll : UIBehaviour
{
	public enum Direction
	{
		Vertical,
		Horizontal,
	}

	[System.Serializable]
	public class OnItemPositionChange : UnityEvent<int, GameObject> {}

	[SerializeField]
	private RectTransform itemBase = null;

	[SerializeField, Range(0, 30)]
	private int instantiateItemCount = 9;

	public Direction direction;

	public OnItemPositionChange onUpdateItem = new OnItemPositionChange();

	/// <summary>
	/// Number of entries given to Setup.
	/// </summary>
	public int maximumItemCont { get; private set; }

	private List<RectTransform> itemList = new List<RectTransform>();
	private float diffPreFramePosition = 0;
	private int currentItemNo = 0;
	private RectTransform rectTransform;

	private float anchoredPosition
	{
		get
		{
			if (rectTransform == null) rectTransform = GetComponent<RectTransform>();
			return direction == Direction.Vertical ? -rectTransform.anchoredPosition.y : rectTransform.anchoredPosition.x;
		}
	}

	/// <summary>
	/// Length of one item along the scroll.
	/// </summary>
	public float itemScale
	{
		get
		{
			if (itemBase == null) return 0;
			return direction == Direction.Vertical ? itemBase.sizeDelta.y : itemBase.sizeDelta.x;
		}
	}

	protected override void Start()
	{
		var controllers = GetComponents<IInfiniteScrollSetup>();

		itemBase.gameObject.SetActive(false);

		for (int i = 0; i < instantiateItemCount; i++)
		{
			var item = (RectTransform)Instantiate(itemBase);
			item.SetParent(transform, false);
			item.name = i.ToString();
			item.anchoredPosition = ItemPosition(i);
			itemList.Add(item);

			item.gameObject.SetActive(true);

			foreach (var controller in controllers)
			{
				controller.OnUpdateItem(i, item.gameObject);
			}
		}

		foreach (var controller in controllers)
		{
			controller.OnPostSetupItems();
		}
	}

	void Update()
	{
		if (itemList.Count == 0 || itemScale <= 0) return;

		// Scrolled forward past two items: the first copy goes to the end.
		while (anchoredPosition - diffPreFramePosition < -itemScale * 2)
		{
			diffPreFramePosition -= itemScale;

			var item = itemList[0];
			itemList.RemoveAt(0);
			itemList.Add(item);

			item.anchoredPosition = ItemPosition(instantiateItemCount + currentItemNo);
			onUpdateItem.Invoke(currentItemNo + instantiateItemCount, item.gameObject);

			currentItemNo++;
		}

		// Scrolled back: the last copy goes to the front.
		while (anchoredPosition - diffPreFramePosition > 0)
		{
			diffPreFramePosition += itemScale;

			var item = itemList[itemList.Count - 1];
			itemList.RemoveAt(itemList.Count - 1);
			itemList.Insert(0, item);

			currentItemNo--;

			item.anchoredPosition = ItemPosition(currentItemNo);
			onUpdateItem.Invoke(currentItemNo, item.gameObject);
		}
	}

	/// <summary>
	/// Sets the number of entries, sizes the content for them and refreshes every item.
	/// </summary>
	public void Setup(int count)
	{
		maximumItemCont = count;

		if (rectTransform == null) rectTransform = GetComponent<RectTransform>();
		var size = rectTransform.sizeDelta;
		if (direction == Direction.Vertical)
		{
			size.y = itemScale * count;
		}
		else
		{
			size.x = itemScale * count;
		}
		rectTransform.sizeDelta = size;

		Refresh();
	}

	/// <summary>
	/// Sends every item its current index again, so the shown data is redrawn.
	/// </summary>
	public void Refresh()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			onUpdateItem.Invoke(currentItemNo + i, itemList[i].gameObject);
		}
	}

	private Vector2 ItemPosition(int index)
	{
		var pos = itemScale * index;
		return direction == Direction.Vertical ? new Vector2(0, -pos) : new Vector2(pos, 0);
	}
}
