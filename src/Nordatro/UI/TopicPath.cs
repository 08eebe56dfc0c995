/*
 * Toggles its own GameObject and sets the text of a single label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.UI
{
	public class TopicPath : MonoBehaviour
	{
		[SerializeField]Text pathName = null;
		
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}
		public void SetPath(string text)
		{
			pathName.text = text;
		}

	}
}
