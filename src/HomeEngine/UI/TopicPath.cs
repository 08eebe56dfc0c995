/*
 * Shows a caller-supplied string in the path text label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HomeEngine.UI
{
	public class TopicPath : MonoBehaviour
	{
		[SerializeField]
		Text	pathText = null;

		public void SetText(string text)
		{
			pathText.text = text;
		}
	}
}
