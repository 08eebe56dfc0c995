/*
 * Loads the minigame's textures from one asset bundle, keeps them by name, and hands them to its
 * own images and to the cloud and heart spawners through GetParts. PartsLoad loads the bundle once
 * and then each listed texture, assigns the fixed images, and sets the manager's loadFinish, which
 * the load task waits on. It also toggles the result popup and the finish button, whose press sets
 * playFinished for the playing and finish tasks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



namespace Mochicoptor
{
	public class TkeoCopterUI : MonoBehaviour
	{

		[SerializeField]
		private RawImage heartCountBg;

		[SerializeField]
		private RawImage mochiImage;

		[SerializeField]
		private RawImage parasolImage;

		[SerializeField]
		private RawImage ruleImage;

		[SerializeField]
		private RawImage finishImage;

		[SerializeField]
		private RawImage popupBgImage;

		[SerializeField]
		private RawImage cancelButton;

		[SerializeField]
		private RawImage okButton;

		[SerializeField]
		private CloudGenerator cloudGenerator;

		[SerializeField]
		private Player player;
		public Player Player {
			get {
				return player;
			}
			set {
				player = value;
			}
		}

		[SerializeField]
		private Popup popup;
		public Popup Popup {
			get {
				return popup;
			}
			set {
				popup = value;
			}
		}

		[SerializeField]
		private Mochi mochi;
		public Mochi Mochi {
			get {
				return mochi;
			}
			set {
				mochi = value;
			}
		}

		[SerializeField]
		private GameObject downloadFinishButton;

		private bool isStop;
		public bool IsStop {
			get {
				return isStop;
			}
			set {
				isStop = value;
			}
		}

		/// <summary>
		/// These keys must match the GetParts calls character for character, including the space in
		/// the resume button name.
		/// </summary>
		private List<string> partsList = new List<string>(){
			"bg_parasol_count",
			"bg_parasol_result",
			"btn_ parasol_resume",
			"btn_parasol_result",
			"btn_parasol_start",
			"chara_mochi_body",
			"chara_mochi_parasol",
			"header_parasol",
			"icon_parasol_heart",
			"object_parasol_cloud_1",
			"object_parasol_cloud_2",
			"object_parasol_cloud_3",
			"text_parasol_1",
			"text_parasol_2",
		};

		private Dictionary<string, Texture2D> partsTextures = new Dictionary<string, Texture2D>();

		public Texture2D GetParts(string key){
			
			// Returns null for a name not loaded yet, so a texture asked for before PartsLoad
			// finishes is null.
			if(partsTextures.ContainsKey(key)){
				return partsTextures[key];
			}else{
				return null;
			}
		}

		#region bundle

		public IEnumerator PartsLoad(){

			AssetLoad.MochicopterParts asset = null;

			foreach (var partsName in partsList) {

				// The bundle is created and loaded for the first name only; later names reuse it,
				// and the texture loads themselves do not yield.
				if (asset == null) {
					asset = new AssetLoad.MochicopterParts();

					IEnumerator load = asset.LoadBundle ();
					while (load.MoveNext ()) {
						yield return null;
					}
				}

				// The indexer overwrites, so a repeat load replaces earlier entries.
				partsTextures [partsName] = asset.LoadTexture (partsName);
			}
			// Images are assigned only after all textures are in the dictionary.
			SetupUI();
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.loadFinish = true;
		}

		private void SetupUI(){

			heartCountBg.texture = GetParts("bg_parasol_count");
			mochiImage.texture = GetParts("chara_mochi_body");
			parasolImage.texture = GetParts("chara_mochi_parasol");
			ruleImage.texture = GetParts("header_parasol");
			finishImage.texture = GetParts("btn_parasol_result");
			popupBgImage.texture = GetParts("bg_parasol_result");
			cancelButton.texture = GetParts("btn_ parasol_resume");
			okButton.texture = GetParts("btn_parasol_start");
		}

		public void Unload(){
			foreach (var tex in partsTextures.Values) {
				AssetLoad.Unloader.Texture(tex);
			}
		}

		#endregion

		/// <summary>ポップアップのアクティブ切り替え</summary>
		public void PopupEnable(bool value){
			popup.gameObject.SetActive(value);
		}

		/// <summary>終了ボタンのアクティブ切り替え</summary>
		public void FinishButtonEnable(bool value){
			downloadFinishButton.SetActive(value);
		}

		public void OnDownloadFinishButton(){
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.playFinished = true;
		}
	}
}
