/*
 * Holds the war-room screen's panels as inspector references and exposes each one through a
 * read-only property. Other code can reach the area, advent, quest, deck, room, lobby, search and
 * menu panels, the event background and the world map from one place. SetActive toggles the canvas
 * together with its separate UI camera object.
 */
using UnityEngine;
using QuestEngine.UI;

namespace WarRoom.UI
{
	public class UICanvas : MonoBehaviour
	{
		[SerializeField] private GameObject uiCamera = null;

		[SerializeField] private UIArea uiArea = null;
		[SerializeField] private UIAdvent uiAdvent = null;
		[SerializeField] private UIQuest uiQuest = null;
		[SerializeField] private UIDeck uiDeck = null;
		[SerializeField] private UIRoom uiRoom = null;
		[SerializeField] private UILobby uiLobby = null;
		[SerializeField] private UISearch uiSearch = null;
		[SerializeField] private UIMenu uiMenu = null;
		[SerializeField] private EventQuestEngine.UI.EventBG eventBG = null;
		[SerializeField] private WorldMap worldMap = null;

		public UIArea Area { get { return uiArea; } }
		public UIAdvent Advent { get { return uiAdvent; } }
		public UIQuest Quest { get { return uiQuest; } }
		public UIDeck Deck { get { return uiDeck; } }
		public UIRoom Room { get { return uiRoom; } }
		public UILobby Lobby { get { return uiLobby; } }
		public UISearch Search { get { return uiSearch; } }
		public UIMenu Menu { get { return uiMenu; } }
		public EventQuestEngine.UI.EventBG EventBG { get { return eventBG; } }
		public WorldMap WorldMap { get { return worldMap; } }

		/// <summary>
		/// The camera object is switched first and then this canvas, so both end in the same state.
		/// </summary>
		public void SetActive(bool value)
		{

			uiCamera.SetActive(value);

			this.gameObject.SetActive(value);
		}
	}
}
