using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
	/// <summary>
	/// A vertical scroll list whose rows come from an IContentFiller on this object or a parent.
	/// RefreshContent asks the filler for every row again, reusing the rows already made for the
	/// same template, and stacks them from the top of the content.
	/// </summary>
	public class ListScrollRect : ScrollRect
	{
		[SerializeField]
		private float spacing = 0f;

		private IContentFiller filler;
		private List<GameObject> rows = new List<GameObject>();
		private List<int> rowTypes = new List<int>();
		private List<float> rowTops = new List<float>();

		private IContentFiller Filler
		{
			get
			{
				if (filler == null)
				{
					filler = GetComponent(typeof(IContentFiller)) as IContentFiller;
				}
				if (filler == null)
				{
					foreach (MonoBehaviour behaviour in GetComponentsInParent<MonoBehaviour>(true))
					{
						filler = behaviour as IContentFiller;
						if (filler != null) break;
					}
				}
				return filler;
			}
		}

		/// <summary>
		/// Rebuilds the rows from the filler; rows left over from a longer list are destroyed.
		/// </summary>
		public void RefreshContent()
		{
			IContentFiller source = Filler;
			if (source == null || content == null) return;

			int count = source.GetItemCount();
			List<GameObject> oldRows = new List<GameObject>(rows);
			List<int> oldTypes = new List<int>(rowTypes);
			rows.Clear();
			rowTypes.Clear();
			rowTops.Clear();

			float top = 0f;
			for (int i = 0; i < count; i++)
			{
				int type = source.GetItemType(i);
				GameObject reuse = null;
				int found = oldTypes.IndexOf(type);
				if (0 <= found)
				{
					reuse = oldRows[found];
					oldRows.RemoveAt(found);
					oldTypes.RemoveAt(found);
				}

				GameObject row = source.GetListItem(i, type, reuse);
				RectTransform rect = row.transform as RectTransform;
				row.transform.SetParent(content, false);
				float height = 0f;
				if (rect != null)
				{
					rect.anchorMin = new Vector2(rect.anchorMin.x, 1f);
					rect.anchorMax = new Vector2(rect.anchorMax.x, 1f);
					rect.pivot = new Vector2(rect.pivot.x, 1f);
					rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -top);
					height = rect.rect.height;
				}
				rows.Add(row);
				rowTypes.Add(type);
				rowTops.Add(top);
				top += height + spacing;
			}

			foreach (GameObject row in oldRows)
			{
				if (row != null) Destroy(row);
			}

			content.sizeDelta = new Vector2(content.sizeDelta.x, Mathf.Max(0f, top - spacing));
		}

		/// <summary>
		/// Scrolls so that the row at index is at the top of the view.
		/// </summary>
		public void GoToListItem(int index)
		{
			if (content == null) return;
			float y = (0 <= index && index < rowTops.Count) ? rowTops[index] : 0f;
			content.anchoredPosition = new Vector2(content.anchoredPosition.x, y);
		}
	}
}
