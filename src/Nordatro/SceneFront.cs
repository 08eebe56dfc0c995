/*
 * Keeps the scene's shared popups, loading overlays and tutorial view in one place and lets other
 * code open them without holding references of its own. Awake runs Init, which hides most of these
 * views and switches the file-download view on. The instance Show methods each forward to one
 * popup. The static TryShow helpers check Instance first; with no instance, most of them run the
 * given callback at once so the caller's flow still continues, and select callbacks are given
 * false.
 */
using UnityEngine;
using System;
using Nordatro;

namespace Nordatro
{
	public class SceneFront : SingletonMonoBehaviour<SceneFront>
	{
		[SerializeField]
		private TouchReceiver receiver;
		[SerializeField]
		private NowLoading loading;
		[SerializeField]
		private TipsLoading tipsLoading;
		[SerializeField]
		private FileDownloading fileDownloading;
		[SerializeField]
		private PopupTutorial popupTutorial;
		[SerializeField]
		private MessageBox messageBox;
		[SerializeField]
		private MessageBoxConfirm confirmBox;
		[SerializeField]
		private ItemMessageBoxConfirm itemConfirmBox;
		[SerializeField]
		private MessageBoxAccident accidentBox;
		[SerializeField]
		private MessageBoxSelect selectBox;
		[SerializeField]
		private MessageBoxDiamond diamondBox;
		[SerializeField]
		private UpdateAlert updateAlert;
		[SerializeField]
		private Leaflet leaflet;
		[SerializeField]
		private SupplyEngine.SupplyRecoveryConfirm recoveryBox;
		[SerializeField]
		private GiftConfirm giftConfirm;
		[SerializeField]
		private AssetDownload assetDownload;
		[SerializeField]
		private AssetConfirm assetConfirm;
		[SerializeField]
		private ContentGet contentGet;
		
		/// <summary>
		/// Filled on the first read of the Transform property and reused after that.
		/// </summary>
		private Transform _transform;


		public TouchReceiver Receiver {
			get {
				return receiver;
			}
		}


		/// <summary>
		/// Asks whether to download the listed asset files (count and size in megabytes).
		/// </summary>
		public AssetDownload AssetDownload {
			get {
				return assetDownload;
			}
		}


		/// <summary>
		/// Two-line confirm or select popup of the asset screens.
		/// </summary>
		public AssetConfirm AssetConfirm {
			get {
				return assetConfirm;
			}
		}


		/// <summary>
		/// The popup that shows the contents a story reward gave, one after another.
		/// </summary>
		public ContentGet ContentGet {
			get {
				return contentGet;
			}
		}


		/// <summary>
		/// The popup that shows what a received gift gave.
		/// </summary>
		public GiftConfirm GiftConfirm {
			get {
				return giftConfirm;
			}
		}


		public NowLoading Loading {
			get {
				return loading;
			}
		}


		public TipsLoading TipsLoading {
			get {
				return tipsLoading;
			}
		}


		public FileDownloading Downloading {
			get {
				return fileDownloading;
			}
		}


		public PopupTutorial PopupTutorial {
			get {
				return popupTutorial;
			}
		}


		public Leaflet Leaflet {
			get {
				return leaflet;
			}
		}


		public Transform Transform {
			get {
				// The first call stores the component's transform and later calls return the
				// stored one.
				return _transform ?? (_transform = transform);
			}
		}


		protected override void Awake ()
		{
			base.Awake ();

			// Runs in Awake, so these views are set up before any script's Start can open one of
			// them.
			Init ();
		}


		/// <summary>
		/// Leaflet, gift, asset-download, asset-confirm and content-get popups are left as they
		/// are. Calling this again hides every view it covers once more.
		/// </summary>
		public void Init ()
		{
			receiver.SetActive (false);
			loading.SetActive (false);
			tipsLoading.SetActive (false);
			
			// The file-download view is the only one here that is switched on rather than off.
			fileDownloading.SetActive (true);
			
			messageBox.SetActive (false);
			confirmBox.SetActive (false);
			itemConfirmBox.SetActive (false);
			accidentBox.SetActive (false);
			selectBox.SetActive (false);
			diamondBox.SetActive (false);
			
			updateAlert.SetActive (false);
			recoveryBox.SetActive (false);
			popupTutorial.SetActive (false);
		}


		/// <summary>
		/// The popup type is passed straight to the recovery box, which decides what to show.
		/// </summary>
		public void ShowMpRecoveryConfirm (SupplyEngine.SupplyRecoveryConfirm.PopupType type)
		{
			recoveryBox.Show (type);
		}
		
		public void ShowMessage (string text, Action onClose)
		{
			messageBox.Show (text, onClose);
		}


		public void ShowConfirm (string text, Action onConfirm)
		{
			confirmBox.Show (text, onConfirm);
		}


		public void ShowItemConfirm (string text, int itemId, string headerText, Action onConfirm)
		{
			itemConfirmBox.Show (text, itemId, headerText, onConfirm);
		}


		public void ShowAccident (string text, Action onConfirm)
		{
			accidentBox.Show (text, onConfirm);
		}


		/// <summary>
		/// This overload also sets a title; the one below passes only the text.
		/// </summary>
		public void ShowSelect (string text, string title, Action<bool> onSelect)
		{
			selectBox.Show (text, title, onSelect);
		}


		public void ShowSelect (string text, Action<bool> onSelect)
		{
			selectBox.Show (text, onSelect);
		}


		/// <summary>
		/// before and after are the two counts passed to the success popup.
		/// </summary>
		public void ShowDiamondSuccess (string text, int before, int after, Action onConfirm)
		{
			diamondBox.ShowSuccess (text, before, after, onConfirm);
		}


		public void ShowDiamondCancel (string text, int count, Action onConfirm)
		{
			diamondBox.ShowCancel (text, count, onConfirm);
		}


		public void ShowUpdateVersion ()
		{
			updateAlert.Show ();
		}


		/// <summary>
		/// Opens the tutorial popup for the given type; CloseTutorial closes it again.
		/// </summary>
		public void Show (PopupTutorial.Type tutorialName)
		{
			popupTutorial.Show (tutorialName);
		}


		public void CloseTutorial ()
		{
			popupTutorial.Close ();
		}
		


		/// <summary>
		/// With no instance, onClose is called straight away, so code that waits for the close goes
		/// on without a popup.
		/// </summary>
		public static void TryShowMessage (string text, Action onClose = null)
		{
			if (Instance != null) {
				Instance.ShowMessage (text, onClose);
			} else {
				if (onClose != null) {
					onClose ();	
				}
			}
		}


		/// <summary>
		/// Same fallback as TryShowMessage: with no instance, onConfirm runs as if the user had
		/// confirmed.
		/// </summary>
		public static void TryShowConfirm (string text, Action onConfirm = null)
		{
			if (Instance != null) {
				Instance.ShowConfirm (text, onConfirm);
			} else {
				if (onConfirm != null) {
					onConfirm ();	
				}
			}
		}


		public static void TryShowItemConfirm (string text, int itemId, string headerText, Action onConfirm = null)
		{
			if (Instance != null) {
				Instance.ShowItemConfirm (text, itemId, headerText, onConfirm);
			} else {
				if (onConfirm != null) {
					onConfirm ();	
				}
			}
		}


		public static void TryShowAccident (string text, Action onConfirm = null)
		{
			if (Instance != null) {
				Instance.ShowAccident (text, onConfirm);
			} else {
				if (onConfirm != null) {
					onConfirm ();	
				}
			}
		}


		/// <summary>
		/// With no instance, onSelect gets false, so the caller takes the not-chosen branch.
		/// </summary>
		public static void TryShowSelect (string text, string title, Action<bool> onSelect)
		{
			if (Instance != null) {
				Instance.ShowSelect (text, title, onSelect);
			} else {
				if (onSelect != null) {
					onSelect (false);	
				}
			}
		}


		public static void TryShowSelect (string text, Action<bool> onSelect = null)
		{
			if (Instance != null) {
				Instance.ShowSelect (text, onSelect);
			} else {
				if (onSelect != null) {
					onSelect (false);	
				}
			}
		}


		public static void TryShowDiamondSuccess (string text, int before, int after, Action onConfirm = null)
		{
			if (Instance != null) {
				Instance.ShowDiamondSuccess (text, before, after, onConfirm);
			} else {
				if (onConfirm != null) {
					onConfirm ();	
				}
			}
		}
		
		
		public static void TryShowDiamondCancel (string text, int count, Action onConfirm = null)
		{
			if (Instance != null) {
				Instance.ShowDiamondCancel (text, count, onConfirm);
			} else {
				if (onConfirm != null) {
					onConfirm ();	
				}
			}
		}
		

		/// <summary>
		/// Without an instance nothing happens, since there is no callback to run.
		/// </summary>
		public static void TryShowUpdateVersion ()
		{
			if (Instance != null) {
				Instance.ShowUpdateVersion ();
			}
		}
		
		/// <summary>
		/// value switches the loading overlay on or off, and shadow is set in both cases. With no
		/// instance, nothing happens.
		/// </summary>
		public static void TryShowLoading (bool value = true, bool shadow = true)
		{
			if (Instance != null) {
				Instance.Loading.SetActive (value);
				Instance.Loading.SetShadow(shadow);
			}
		}
	}
}
