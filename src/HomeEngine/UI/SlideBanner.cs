using UnityEngine;
using UnityEngine.UI;

namespace HomeEngine.UI
{
	/// <summary>
	/// Banner that dims to grey when not in focus.
	/// </summary>
	public class SlideBanner : StilBanner
	{
		[SerializeField]
		UIDragScrollView dragView = null;

		/// <summary>
		/// Drags on the banner are passed to the billboard's scroll view so the list still scrolls.
		/// </summary>
		public void SetScrollView(UIScrollView scrollView)
		{
			dragView.scrollView = scrollView;
		}

		public void Attention(bool value)
		{
			image.color = value ? Color.white : Color.grey;
		}
	}
}
