/*
 * Scene singleton that exposes its inspector-assigned download UI and minigame manager through
 * static properties, so other code reaches both through the single instance.
 */
using UnityEngine;
using Nordatro;

namespace DownloaderEngine {
	/// <summary>
	/// Downloaderシーン
	/// </summary>
	public class DownloaderScene : SingletonMonoBehaviour<DownloaderScene> {

		[SerializeField]
		private DownloaderUI downloaderUI = null;
		public static DownloaderUI UI {
			get {
				return Instance.downloaderUI;
			}
		}
		[SerializeField]
		private Mochicoptor.MochicoptorManager mochiCoptor = null;
		public static Mochicoptor.MochicoptorManager Mochicoptor {
			get {
				return Instance.mochiCoptor;
			}
		}
	}
}
