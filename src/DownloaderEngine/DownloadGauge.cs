/*
 * Thin view over the download progress bar: callers set the current and maximum counts as text and
 * the fill rate, and can show or hide the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DownloaderEngine
{
	public class DownloadGauge: MonoBehaviour {

		[SerializeField]
		private Image gauge = null;

		[SerializeField]
		private Text current = null;

		[SerializeField]
		private Text maximum = null;

		public void SetActive(bool value){
			this.gameObject.SetActive(value);
		}

		public void SetCurrent(int value){
			current.text = value.ToString();
		}
		public void SetMaximum(int value){
			maximum.text = value.ToString();
		}
		public void SetGauge(float rate){
			gauge.fillAmount = rate;
		}
	}

}
