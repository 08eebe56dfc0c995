/*
 * Singleton that owns the party screen's scroll view, keeps lookup tables of the spawned party and
 * frame objects, loads weapon and job portraits, and turns DeckManager's decks into the request
 * body for the deck update. MakePartyObject instantiates the scroll view and starts it building.
 * Refresh clears the frame tables and destroys the spawned children before a rebuild. PartyChange
 * and PartyFrameObject reach all of this through the singleton.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Menu;
using UnityEngine;

namespace FormationEngine
{
	public class PartyMaker : SingletonMonoBehaviour<PartyMaker>
	{
		// prefabs
		[SerializeField] private GameObject partyScrollViewPrefab;
		[SerializeField] private GameObject partyBackground;
		[SerializeField] private UIScrollView scrollView;
		[SerializeField] private GameObject receiver;
		[SerializeField] private GameObject receiverCamera;
		[SerializeField] private GameObject partyFrameObject;
		[SerializeField] private GameObject partyListRoot;
		[SerializeField] private Camera sortCamera;
		[SerializeField] private GameObject cameraArea;
		[SerializeField] private GameObject objectsParent;
		[SerializeField] private GameObject pageDotsParent;

		// stains
		PartyScrollView partyScrollView;

		// dict
		public Dictionary<DeckKey, GameObject> partyList = new Dictionary<DeckKey, GameObject> ();
		/// <summary>
		/// Frame parent objects keyed by slot; PartyChange destroys their children before
		/// rebuilding a slot. partyList above maps decks to objects carrying PartyObject, and
		/// Refresh does not clear it.
		/// </summary>
		public Dictionary<PositionKey, GameObject> parentList = new Dictionary<PositionKey, GameObject> ();
		public Dictionary<int, GameObject> partyFrameList = new Dictionary<int, GameObject> ();

		public PartyScrollView PartyScrollView {
			get {
				return partyScrollView;
			}
			set {
				partyScrollView = value;
			}
		}

		//===============================
		// prefab operator
		//===============================
		public void RootEnable (bool value)
		{
			partyListRoot.SetActive (value);
		}

		public void SortCameraEnable (bool value)
		{
			sortCamera.gameObject.SetActive (value);
		}

		public void CameraAreaEnable (bool value)
		{
			cameraArea.SetActive (value);
		}

		public void ReceiverCameraEnable (bool value)
		{
			receiverCamera.SetActive (value);
		}

		public void ParentEnable (bool value)
		{
			objectsParent.SetActive (value);
		}

		public void MakePartyObject ()
		{
			// The instance is placed under partyBackground at the local origin and unit scale, and
			// its pagedots are set up before the build coroutine starts.
			var poc = (GameObject)Instantiate (partyScrollViewPrefab);
			poc.transform.parent = partyBackground.transform;
			poc.transform.localPosition = Vector3.zero;
			poc.transform.localScale = Vector3.one;
			partyScrollView = poc.GetComponent<PartyScrollView> ();
			partyScrollView.SetupPagedots (pageDotsParent.transform);
			StartCoroutine (partyScrollView.MakePartyObject ());
		}

		/// <summary>
		/// classの初期化
		/// </summary>
		public void Refresh ()
		{
			// partyList is left as is; only the slot and frame tables are cleared. Destroy takes
			// effect at the end of the frame, and the UIWrapContent on objectsParent is removed as
			// well.
			parentList.Clear ();
			partyFrameList.Clear ();
			foreach (Transform child in objectsParent.transform) {
				Destroy (child.gameObject);
			}

			if (partyScrollView != null) {
				partyScrollView.Pagedots.Destory ();
			}
			Destroy (objectsParent.GetComponent<UIWrapContent> ());
		}

		public void DestroyScrollVew ()
		{
			DestroyChild (partyBackground.transform);
		}

		public void DestroyChild (Transform parent)
		{
			foreach (Transform child in parent) {
				Destroy (child.gameObject);
			}
		}

		public void SetupTexture (ClientWeapon weapon, ClientJob job, UITexture weaponFace, UITexture jobFace)
		{
			StartCoroutine (LoadWeaponTexture (weapon, weaponFace));
			StartCoroutine (LoadJobTexture (job, jobFace));
		}

		IEnumerator LoadWeaponTexture (ClientWeapon weapon, UITexture weaponFace)
		{
			Texture2D texture = null;
			// The bundle is awaited before the texture is read, and parts is disposed when the
			// block ends. The target is checked because it may be null or destroyed by then.
			using (var parts = new AssetLoad.WeaponParts (weapon.userWeapon.weapon_id)) {
				yield return StartCoroutine (parts.LoadBundle ());
				texture = parts.LoadTexture (weapon.TextureM1Label);
				if (weaponFace != null) {
					weaponFace.mainTexture = texture;
					weaponFace.MakePixelPerfect ();
				}
			}
		}

		IEnumerator LoadJobTexture (ClientJob job, UITexture jobFace)
		{
			using (var parts = new AssetLoad.PartnerParts (job.userJob.job.texture_id)) {
				yield return StartCoroutine (parts.LoadBundle ());
				Texture2D texture = parts.LoadTexture ("stand_m");
				if (jobFace != null) {
					jobFace.mainTexture = texture;
					jobFace.MakePixelPerfect ();
				}
			}
		}

		private ApiCall.UpdateUserDeckRequest DeckConvert (ClientDeck deck)
		{
			ApiCall.UpdateUserDeckRequest deckRequest = null;

			var deckKey1 = new PositionKey (deck.deckType, deck.deckSequence, 1);
			var deckKey2 = new PositionKey (deck.deckType, deck.deckSequence, 2);
			var deckKey3 = new PositionKey (deck.deckType, deck.deckSequence, 3);

			// A deck with no weapons gives null; otherwise the job and weapon ids for positions 1
			// to 3 are read from the deck.
			if (deck.weapons.Count > 0) {
				deckRequest = new ApiCall.UpdateUserDeckRequest {
					deck_type = deck.deckType,
					sequence = deck.deckSequence,
					user_job_id1 = deck.GetUserJobId (deckKey1),
					user_job_id2 = deck.GetUserJobId (deckKey2),
					user_job_id3 = deck.GetUserJobId (deckKey3),
					user_weapon_id1 = deck.GetUserWeaponId (deckKey1),
					user_weapon_id2 = deck.GetUserWeaponId (deckKey2),
					user_weapon_id3 = deck.GetUserWeaponId (deckKey3)
				};
			}

			return deckRequest;
		}

		public void ReceiverActive (bool value)
		{
			receiver.SetActive (value);
		}

		public ApiCall.UpdateUserDecksRequest DeckConvertAll ()
		{
			// The array length is DeckManager.DeckCount, and index i follows the enumeration order
			// of UserDecks.Values. Null decks and decks without weapons leave null entries.
			var v_list = new ApiCall.UpdateUserDeckRequest[DeckManager.DeckCount];

			foreach (var v_zt in DeckManager.UserDecks.Values.Select ((v, i) => new {i, v})) {
				if (v_zt.v != null) {
					v_list [v_zt.i] = DeckConvert (v_zt.v);
				}
			}

			return new ApiCall.UpdateUserDecksRequest { user_decks = v_list };
		}
	}
}
