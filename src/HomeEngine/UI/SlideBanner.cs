using UnityEngine;
using UnityEngine.UI;

namespace HomeEngine.UI
{
	/// <summary>
	/// Banner that dims to grey when not in focus.
	/// </summary>
	public class SlideBanner : StilBanner
	{
		public void Attention(bool value)
		{
			image.color = value ? Color.white : Color.grey;
		}
	}
}
