/*
 * Builds the scrollable party pages of the formation screen. There is one page object per user
 * deck, and each page holds three slot parents that each receive a party frame. MakePartyObject
 * sorts the decks by type, then by sequence. It makes a page per deck and waits on
 * MakePartyParent, which makes the slots and waits on MakePartyFrameObject for each one. Every
 * created object is registered in PartyMaker's partyList, parentList or partyFrameList, and
 * MakeDeck and AfterProcess read them back from there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Menu;
using Nordatro;

namespace FormationEngine
{
	public class PartyScrollView : MonoBehaviour 
	{
		[SerializeField] private UIScrollView scrollView;
		[SerializeField] private UIGrid grid;
		[SerializeField] private UICenterOnChild centerOnChild;
		[SerializeField] private UIWrapContent wrapContent;
		/// <summary>
		/// partyObject, partyParent and partyFrameObject are the prefabs for a deck page, a slot
		/// and a slot's frame, nested in that order.
		/// </summary>
		[SerializeField] private GameObject partyObject;
		[SerializeField] private GameObject objectsParent;
		[SerializeField] private GameObject partyFrameObject;
		[SerializeField] private GameObject partyParent;
		[SerializeField] private GameObject pagedotsPrefab;
		/// <summary>
		/// Null until SetupPagedots runs. MakePartyObject calls Setup on it, so SetupPagedots must
		/// be called first.
		/// </summary>
		private Pagedots pagedots;

		public Pagedots Pagedots{get{return pagedots;}}

		/// <summary>
		/// Halts the scroll view's motion by pressing it and scrolling by zero.
		/// </summary>
		public void ScrollStop()
		{
			scrollView.Press(true);
			scrollView.Scroll(0f);
		}

		/// <summary>
		/// MakePartyObject keeps all four components off while pages are added, and AfterProcess
		/// turns them back on after the centring target is set.
		/// </summary>
		private void GridEnable(bool value)
		{
			grid.gameObject.SetActive(value);
			grid.enabled = value;
			centerOnChild.enabled = value;
			wrapContent.enabled = value;
		}

		public void SetupPagedots(Transform parent)
		{
			GameObject obj = Instantiate(pagedotsPrefab) as GameObject;
			obj.transform.parent = parent.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			pagedots = obj.GetComponent<Pagedots>();
		}
		
		/// <summary>
		/// The page must have a child named "Contents". Slot i is stored in parentList before
		/// MakePartyFrameObject starts, because that coroutine finds its parent by the same key.
		/// </summary>
		private IEnumerator MakePartyParent(ClientDeck deck,GameObject parent)
		{
			Transform frameParent = parent.transform.FindChild("Contents");
			GameObject p = null;
			for( int i = 1; i <= 3 ; ++i )
			{
				p = MakeParent(frameParent);
				p.transform.localPosition = Vector3.zero;
				PositionKey key = new PositionKey(deck.deckType,deck.deckSequence,i);
				p.GetComponent<PartyParent>().position = i;
				p.GetComponent<PartyParent>().deckSequence = deck.deckSequence;
				SingletonMonoBehaviour<PartyMaker>.Instance.parentList[key] = p;
				yield return StartCoroutine(MakePartyFrameObject(deck,key));
			}
			// Runs once, after all three slots and their frames exist.
			frameParent.GetComponent<UIGrid>().Reposition();
		}

		/// <summary>
		/// Builds one page per deck, in deck order, each with its three slots; then the page dots
		/// follow the centred page and the view centres on the first deck (AfterProcess).
		/// </summary>
		public IEnumerator MakePartyObject()
		{
			GridEnable(false);
			// Sorting by type, then sequence, fixes the page order. For example, keys (1,2),
			// (2,1), (1,1) become (1,1), (1,2), (2,1).
			var decks = DeckManager.UserDecks.Values
				.OrderBy(d => d.deckType).ThenBy(d => d.deckSequence).ToList();
			foreach (var deck in decks)
			{
				GameObject obj = Instantiate(partyObject) as GameObject;
				obj.transform.parent = objectsParent.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				SingletonMonoBehaviour<PartyMaker>.Instance.partyList[new DeckKey(deck.deckType, deck.deckSequence)] = obj;
				yield return StartCoroutine(MakePartyParent(deck, obj));
			}
			pagedots.Setup(centerOnChild, false, null);
			yield return StartCoroutine(AfterProcess(0f));
		}

		private GameObject MakeParent(Transform frameParent)
		{
			GameObject obj = Instantiate(partyParent) as GameObject;
			obj.transform.parent = frameParent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			return obj;
		}

		/// <summary>
		/// Rebuilds one slot's frame: the slot's children are removed through PartyMaker, then a
		/// new frame is built. The coroutine is not awaited, so the frame appears one frame later.
		/// </summary>
		public void MakeDeck(PositionKey key)
		{
			var deck = DeckManager.GetDeck(new DeckKey(key));
			SingletonMonoBehaviour<PartyMaker>.Instance.DestroyChild(SingletonMonoBehaviour<PartyMaker>.Instance.parentList[key].transform);
			StartCoroutine(MakePartyFrameObject(deck,key));
		}

		public IEnumerator MakePartyFrameObject(ClientDeck deck, PositionKey key)
		{
			// Waits one frame, so the frame is built on the frame after the caller's own work.
			yield return null;
			GameObject parent = SingletonMonoBehaviour<PartyMaker>.Instance.parentList[key];
			GameObject obj = Instantiate(partyFrameObject) as GameObject;
			obj.transform.parent = parent.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			PartyFrameObject frame = obj.GetComponent<PartyFrameObject>();
			// Keyed by deck sequence alone, so each later frame with the same sequence replaces
			// the earlier entry; after a deck's three slots, the last one built remains.
			SingletonMonoBehaviour<PartyMaker>.Instance.partyFrameList[deck.deckSequence] = obj;
			frame.SetupVoid(deck,key);
		}

		/// <summary>
		/// Always centres on deck key (1,1), so partyList must contain that key.
		/// </summary>
		public IEnumerator AfterProcess(float wait)
		{
			DeckKey key = new DeckKey(1, 1);

			SpringPanel.OnFinished CenterOnFinished = () =>
			{
				FlagManager.IsWeaponTextureLoaded = false;
				SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.Top1);
			};
			// The callback is attached before CenterOn, so it fires when this centring finishes:
			// it clears the weapon texture flag and sends Top1.
			centerOnChild.onFinished = CenterOnFinished;
			centerOnChild.CenterOn(SingletonMonoBehaviour<PartyMaker>.Instance.partyList[key].transform);
			GridEnable(true);

			yield return null;
		}
	}
}
