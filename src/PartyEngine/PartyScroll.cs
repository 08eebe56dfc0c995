/*
 * Builds a scrolling row of party cards, one per cached user deck, and keeps a position indicator
 * in step with whichever card is centered. SetupScrollPosition must run before Make, because
 * MakeParty hands the deck sequences to scrollPosition and the center callback reports to it. Init
 * stretches this transform over its parent and sizes the panel's clip region to match. Make
 * creates the cards first and enables the grid, wrap and centering components only after all cards
 * exist.
 */
using Nordatro;
using Model;
using System.Linq;
using UnityEngine;

namespace PartyEngine
{
	public class PartyScroll : MonoBehaviour
	{
		[SerializeField]
		private Prefab partyPartsPrefab;

		[Space(5f)]
		[SerializeField]
		private UIPanel panel;

		[SerializeField]
		private UIGrid grid;

		[SerializeField]
		private UIWrapContent wrapContent;

		[SerializeField]
		private UICenterOnChild centerOnChild;

		private Nordatro.UI.ScrollPosition scrollPosition;

		/// <summary>
		/// Reads the deck sequence from the centered card's PartyParts and marks that number
		/// active, so every child of the grid is expected to carry PartyParts.
		/// </summary>
		private void OnCenterCallback(GameObject centeredObject)
		{
			PartyParts component = centeredObject.GetComponent<PartyParts>();
			int sequence = component.Deck.sequence;
			scrollPosition.ActiveNumber(sequence);
		}

		public void Init()
		{
			RectTransform rectTransform = (RectTransform)base.transform;
			rectTransform.localScale = Vector3.one;
			rectTransform.sizeDelta = Vector2.zero;
			rectTransform.anchoredPosition = Vector2.zero;
			// The clip region keeps a zero offset and takes the rect's width and height, so the
			// panel clips to exactly this transform's area.
			Vector4 zero = Vector4.zero;
			zero.z = rectTransform.rect.width;
			zero.w = rectTransform.rect.height;
			panel.baseClipRegion = zero;
		}

		public void Make()
		{
			MakeParty();
			grid.enabled = true;
			wrapContent.enabled = true;
			centerOnChild.enabled = true;
			centerOnChild.onCenter = OnCenterCallback;
		}

		public void SetupScrollPosition(Nordatro.UI.ScrollPosition _scrollPosition)
		{
			scrollPosition = _scrollPosition;
		}

		private void MakeParty()
		{
			// Decks are cloned in ascending sequence order, so TopUI.PartsList ends up ordered by
			// sequence; other code indexes it as sequence minus one.
			foreach (UserDeck item in SingletonMonoBehaviour<PartyScene>.Instance.TopUI.DeckCache.user_decks.OrderBy((UserDeck n) => n.sequence))
			{
                var tmp = partyPartsPrefab.CloneAsChildren(grid.transform, CloneMode.FollowParent);
                tmp.transform.localScale = Vector3.one;
				PartyParts component = tmp.GetComponent<PartyParts>();
				component.Setup(item);
				SingletonMonoBehaviour<PartyScene>.Instance.TopUI.PartsList.Add(component);
			}
			// The indicator receives the sequence number of every cached deck.
			int[] positions = SingletonMonoBehaviour<PartyScene>.Instance.TopUI.DeckCache.user_decks.Select((UserDeck deck) => deck.sequence).ToArray();
			scrollPosition.Setup(positions);
		}
	}
}
