/*
 * Manages the deck selection screen. Make clones a DeckScrollView under the drag area, sizes it,
 * fills it with the user's decks, points the drag area at its scroll view and anchors its panel.
 * DestroyScrollView undoes this, and Prefabricated reports whether a scroll view currently exists.
 * Setup only refreshes the mission details on this screen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MissionEngine
{
	public class UIDeckSelect : MonoBehaviour
	{
		[SerializeField]
		private Prefab scrollViewPrefab;
		[Space(5)]
		[SerializeField]
		private GameObject scrollArrow;
		[SerializeField]
		private MissionInfo missionInfo;
		[SerializeField]
		private DeckScrollView deckScroll;
		[SerializeField]
		private UIDragScrollView dragView;
		[SerializeField]
		private MissionStartButton startButton;
		[SerializeField]
		private Nordatro.UI.ScrollPosition scrollPosition;

		public GameObject ScrollArrow
		{
			get
			{
				return scrollArrow;
			}
		}

		public MissionStartButton StartButton
		{
			get
			{
				return startButton;
			}
		}

		public Nordatro.UI.ScrollPosition ScrollPosition
		{
			get
			{
				return scrollPosition;
			}
		}

		public bool Prefabricated
		{
			get
			{
				return (deckScroll != null);
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup(Mission quest)
		{
			missionInfo.Setup(quest);
		}

		public void Make(List<Model.UserDeck> userDecks)
		{
			var clone = scrollViewPrefab.CloneAsChildren(dragView.transform, CloneMode.FollowParent);
			clone.transform.localScale = Vector3.one;
			// As the first sibling, the clone comes before the drag area's other children in the
			// hierarchy.
			clone.transform.SetAsFirstSibling();
			deckScroll = clone.GetComponent<DeckScrollView>();
			// Init runs before AddDeck, so the clip region is set from the view's size before
			// decks are added and centered.
			deckScroll.Init();
			deckScroll.AddDeck(userDecks);
			dragView.scrollView = deckScroll.ScrollView;
			var panel = clone.GetComponent<UIPanel>();
			panel.SetAnchor(dragView.transform);

			// The arrow and position indicator appear only with two or more decks.
			var dispArrow = 1 < userDecks.Count;
			scrollArrow.SetActive(dispArrow);
			scrollPosition.SetActive(dispArrow);
		}

		public void DestroyScrollView()
		{
			if (deckScroll != null)
			{
				Destroy(deckScroll.gameObject);
				deckScroll = null;
				// The drag area is unhooked so it no longer refers to the destroyed scroll view.
				dragView.scrollView = null;
			}
		}
	}
}
