/*
 * Holds the download gauge, the tips message and a background RawImage. The background gets its
 * material from SetBackground and releases it through AssetLoad.Unloader when this object is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DownloaderEngine {
	/// <summary>
	/// Downloaderの管理
	/// </summary>
	public class DownloaderUI : MonoBehaviour {

		[SerializeField]
		private DownloadGauge gauge = null;

		public DownloadGauge Gauge {
			get {
				return gauge;
			}
		}

		[SerializeField]
		private DownloadMessage message = null;
		public DownloadMessage Messsage {
			get {
				return message;
			}
		}

		[SerializeField]
		private RawImage background = null;

		public void SetBackground(Material material){
			background.enabled = true;
			background.material = material;
		}

		public void OnDestroy(){
			Debug.Log("DownloaderUI OnDestroy");
			background.enabled = false;
			// Unload before clearing the field, since the material is reached only through it.
			AssetLoad.Unloader.Material(background.material);
			background.material = null;
		}
	}
}
