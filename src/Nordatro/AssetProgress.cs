/*
 * Progress overlay that turns the panel and its touch receiver on or off together; a call with
 * only the flag clears title and text to empty strings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
	public class AssetProgress : MonoBehaviour
	{
		[SerializeField] private Image progress;
		[SerializeField] private Text uiTitle;
		[SerializeField] private Text uiText;
		[SerializeField] private TouchReceiver receiver;

		public void SetActive( bool value, string title = "", string text = "")
		{
			receiver.SetActive( value );
			gameObject.SetActive( value );
			uiTitle.text = title;
			uiText.text = text;
		}

		public void SetProgress( float rate )
		{
			progress.fillAmount = rate;
		}
	}
}
