/*
 * Builds a scrolling list of the user's decks from WarRoomManager.Data.UserDecks and keeps the
 * centered deck in sync with shared state. Init must run first: it sizes the RectTransform and
 * makes the panel clip region match it. Setup then clones one PartySelect per deck in the order
 * CenterSort returns, fills every face slot with partner and weapon textures, and turns on the
 * grid, wrap content and center-on-child components. Each time a deck snaps to center,
 * OnCenterCallback writes its sequence to the state, the position indicator and the saved
 * per-quest choice, and locks entry when that deck cannot run the quest.
 */
namespace WarRoom.UI
{
	using System;
	using System.Linq;
	using Extensions;
	using UnityEngine;

	/// <summary>
	/// デッキ選択スクロール.
	/// </summary>
	public class DeckScrollView : MonoBehaviour
	{
		#region 編集用変数

		[SerializeField]
		private Prefab deckPartsPrefab;

		[Space(5)]
		[SerializeField]
		private UIScrollView scrollView;

		[SerializeField]
		private UIPanel panel;

		[SerializeField]
		private UIGrid grid;

		[SerializeField]
		private UIWrapContent wrapContent;

		[SerializeField]
		private UICenterOnChild centerOnChild;

		#endregion
		#region プロパティ

		public UIScrollView ScrollView
		{
			get
			{
				return this.scrollView;
			}
		}

		#endregion

		#region プライベート変数

		/// <summary>
		/// クエストID.
		/// </summary>
		private int deckQuestId;

		#endregion

		public void Init()
		{
			// A zero sizeDelta makes the rect exactly the area spanned by its anchors. The clip
			// region below then reads rect.width and rect.height from that size.
			var myRT = this.transform as RectTransform;
			myRT.localScale = Vector3.one;
			myRT.sizeDelta = Vector2.zero;
			myRT.anchoredPosition = Vector2.zero;

			// The clip region's x and y are its center offset and stay at 0, while z and w carry
			// the panel's width and height.
			var newClipRegion = Vector4.zero;
			newClipRegion.z = myRT.rect.width;
			newClipRegion.w = myRT.rect.height;
			this.panel.baseClipRegion = newClipRegion;
		}

		/// <param name="centeredObject">Centered object.</param>
		private void OnCenterCallback(GameObject centeredObject)
		{
			var party = centeredObject.GetComponent<Nordatro.UI.PartySelect>();
			var sequence = party.UserDeck.sequence;
			// The deck is looked up again in the shared data by sequence rather than taken from
			// party.UserDeck, so can_quest comes from the current data.
			var deck = WarRoomManager.Data.UserDecks.FindData(
				ud => ud.sequence == sequence);

			var deckUI = WarRoomManager.UI.Deck;

			// Entry is locked exactly when can_quest is false.
			deckUI.EntryLock(!deck.can_quest);
			deckUI.ScrollPosition.ActiveNumber(sequence);
			WarRoomManager.State.DeckSequence = sequence;
			// deckQuestId is captured in Setup, so the saved choice lands under the quest that was
			// active when the list was built.
			Nordatro.DeckSelectData.SetQuestDeckSequence(this.deckQuestId, sequence);
		}

		public void Setup()
		{
			var gridT = this.grid.transform;

			this.deckQuestId = WarRoomManager.State.QuestId;
			var decks = WarRoomManager.Data.UserDecks;
			// The saved sequence for this quest gives the index passed to CenterSort. FindIndex
			// yields -1 when no deck has that sequence.
			var sequence = Nordatro.DeckSelectData.ShowQuestDeckSequence(this.deckQuestId);
			var index = Array.FindIndex(decks, d => d.sequence == sequence);
			var sortedDecks = Nordatro.ArrayManager.CenterSort(index, decks);

			foreach (var deck in sortedDecks)
			{
				var cloneObj = this.deckPartsPrefab.CloneAsChildren(gridT);
				cloneObj.transform.localScale = Vector3.one;
				var ps = cloneObj.GetComponent<Nordatro.UI.PartySelect>();
				ps.Setup(deck, this.scrollView);

				// The loop runs over the face slots, not over the partners, so extra slots get
				// null textures and are cleared. For example, with 5 slots and 3 partners, slots 3
				// and 4 receive a null face.
				for (var no = 0; no < ps.Faces.Length; no++)
				{
					Texture2D face = null;
					Texture2D weapon = null;

					if (no < deck.user_partners.Length)
					{
						var partnerTID = deck.user_partners[no].partner.texture_id;
						face = WarRoomManager.Asset.PartnerBattle(partnerTID);
					}

					if (no < deck.user_weapons.Length)
					{
						weapon = WarRoomManager.Asset.WeaponBattle(deck.user_weapons[no]);
					}

					ps.Faces[no].SetTexture(face, weapon);
				}
			}

			// These components are enabled only after all clones exist, so they start working on
			// the finished set of children.
			this.grid.enabled = true;
			this.wrapContent.enabled = true;
			this.centerOnChild.enabled = true;
			this.centerOnChild.onCenter = this.OnCenterCallback;
			{
				// The indicator IDs come from the unsorted decks array, not from the center-sorted
				// order used for the clones.
				var ids = decks.Select(deck => deck.sequence).ToArray();
				WarRoomManager.UI.Deck.ScrollPosition.Setup(ids);
			}
		}
	}
}
