/*
 * Builds the quest-preparation deck carousel and reports which deck the player has centered. Init
 * zeroes this view's size delta and position and sets the panel clip region to the resulting rect
 * size. Setup orders the scene's decks by sequence and rearranges them with CenterSort around the
 * deck matching GameData.QuestDeckSelect. It clones one entry per deck and fills its face slots,
 * then enables the grid, wrap and centering components and hooks OnCenterCallback. Each centered
 * entry writes its deck sequence to scene data and GameData and locks entry when that deck cannot
 * quest.
 */
using Common;
using Nordatro;
using Nordatro.UI;
using Model;
using System.Linq;
using UnityEngine;

namespace EventQuestEngine.UI
{
    public class DeckScrollView : MonoBehaviour
    {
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

		public UIScrollView ScrollView { get { return scrollView; } }

		public void Init ()
		{
			RectTransform myRect = transform as RectTransform;
			myRect.localScale = Vector3.one;
			myRect.sizeDelta = Vector2.zero;
			myRect.anchoredPosition = Vector2.zero;

			// The clip region's x and y offsets stay zero, and z and w take the rect's width and
			// height.
			Vector4 region = Vector4.zero;
			region.z = myRect.rect.width;
			region.w = myRect.rect.height;
			panel.baseClipRegion = region;
		}

		void OnCenterCallback (GameObject centeredObject)
		{
			var party = centeredObject.GetComponent<PartySelect>();
			int deckNumber = party.UserDeck.sequence;
			bool is_lock = !party.UserDeck.can_quest;
			EventQuestScene.UI.Preparation.EntryLock(is_lock);
			EventQuestScene.UI.Preparation.ScrollPosition.ActiveNumber(deckNumber);

			EventQuestScene.Data.SelectDeckSeq = deckNumber;
			GameData.QuestDeckSelect = deckNumber;	// クエストに出発した時の編成位置として記憶
		}

		public void Setup ()
		{
			var parent = grid.transform;

			var userDecks = EventQuestScene.Data.UserDecks.Values.OrderBy(d => d.sequence).ToList();
			// Index of the remembered deck within the sequence-ordered list.
			int centerIndex = userDecks.FindIndex(d => d.sequence == GameData.QuestDeckSelect);
			var decks = ArrayManager.CenterSort(centerIndex, userDecks);
			foreach (var deck in decks)
			{
				var obj = deckPartsPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
				obj.transform.localScale = Vector3.one;
				var select = obj.GetComponent<PartySelect>();
				select.Setup(deck, scrollView);


				// Slots beyond the deck's partner or weapon count get a null texture for that
				// image.
				for (int i = 0; i < select.Faces.Length; ++i)
				{
					// 無理やり動的に読み込み、デフォルトの画像を差し替える
					Texture2D bust = null;
					Texture2D board = null;
					if (i < deck.user_partners.Length)
					{
						int id = deck.user_partners[i].partner.texture_id;
						bust = EventQuestScene.Asset.PartnerBattle(id);
					}
					if (i < deck.user_weapons.Length)
					{
						int id = deck.user_weapons[i].weapon_id;
						// Broken weapons show the damaged image instead of the standing one.
						if (deck.user_weapons[i].IsBreak())
						{
							board = EventQuestScene.Asset.WeaponDamageSB(id);
						}
						else
						{
							board = EventQuestScene.Asset.WeaponStandSB(id);
						}
					}
					select.Faces[i].SetTexture(bust, board);
				}
			}
			// These are enabled only after every clone is parented under the grid.
			grid.enabled = true;
			wrapContent.enabled = true;
			centerOnChild.enabled = true;
			centerOnChild.onCenter = new UICenterOnChild.OnCenterCallback(OnCenterCallback);
			// The radio buttons get sequences in plain ascending order, not the centered order
			// used for the clones.
			var deckIndexes = userDecks.Select(deck => deck.sequence).ToArray();
			EventQuestScene.UI.Preparation.ScrollPosition.Setup(deckIndexes);	// レディオボタンのセットアップ
		}

		public void Recenter()
		{
			centerOnChild.Recenter();
		}
	}
}
