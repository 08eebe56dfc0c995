/*
 * Runs the room flow of the war room: creating a room, loading or searching the room list, and
 * joining a room by id or by room number. OnExecute picks a step from `type`; List and Search
 * finish at once, while Create, Load and Join run as coroutines that OnUpdate advances one step
 * per frame until they finish and the action ends. Data passes between steps through
 * WarRoomManager.State, such as RoomId and RoomNumber. A failed join shows the Accident dialog,
 * and closing that dialog sends the Reload event.
 */
namespace WarRoom.Task
{
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;

	public class ActionRoom : WarRoomActionTask 
	{
		public enum Type
		{
			Create,
			Load,
			List,
			Search,
			Join,
		}

		/// <summary>
		/// Selects which room step OnExecute runs.
		/// </summary>
		public Type type = Type.Create;

		/// <summary>
		/// Coroutine for the current step; OnUpdate ends the action once it is null.
		/// </summary>
		IEnumerator enumerator;


		protected override string info 
		{
			get
			{
				return "Room" + type;
			}
		}

		protected override void OnExecute()
		{
			base.OnExecute();

			// When Load runs in a limited state, no coroutine is set, so the action ends on the
			// first update without loading.
			if(type == Type.Create) enumerator = RoomCreate();
			if(type == Type.Load && !WarRoomManager.State.IsLimited) enumerator = RoomLoad();

			if(type == Type.List) RoomList();
			if(type == Type.Search) RoomSearch();
			if(type == Type.Join) enumerator = RoomJoin();
		}

		protected override void OnUpdate()
		{
			// Advances one step per frame. List, Search and a skipped Load leave this null, so
			// EndAction runs on the first update.
			if(enumerator != null) if(!enumerator.MoveNext()) enumerator = null;
			if(enumerator == null) EndAction();
		}

		protected override void OnBack()
		{
			// Only the list and search screens go back to the deck screen.
			if(type == Type.List || type == Type.Search) WarRoomManager.State.SendEvent(EventKey.Deck);
		}


		/// <summary>
		/// Creates a room from the current quest, difficulty and deck, then switches the UI from
		/// the deck view to the room view.
		/// </summary>
		IEnumerator RoomCreate()
		{
			Nordatro.SceneFront.TryShowLoading(true, true);

			int questId		= WarRoomManager.State.QuestId;
			int difficulty	= Nordatro.DifficultyData.Get(questId);

			bool limited	= WarRoomManager.State.IsLimited;
			int sequence	= WarRoomManager.State.DeckSequence;
			ApiCall.RoomCategory category = WarRoomManager.State.SeniorBattle ? ApiCall.RoomCategory.Senior : ApiCall.RoomCategory.Beginner;

			Model.RoomCreateResult result = null;
			ApiCall.CreateRoom(
				questId, difficulty, limited, sequence, category,
				(call) => result = call);
			while(result == null) yield return null;


			Model.Room room = result.room;
			WarRoomManager.State.RoomId = room.id;
			
			WarRoomManager.Data.SetStamp(result.stamps);

			// Limited rooms skip the banner. Nested coroutines here are driven by calling MoveNext
			// by hand, one step per frame.
			if(!room.limited)
			{
				var loadBanner = WarRoomManager.Asset.LoadAreaBanner(room.area.texture_id);
				while(loadBanner.MoveNext()) yield return null;
			}

			WarRoomManager.UI.Menu.Item.SetActive(false);
			WarRoomManager.UI.Deck.SetActive(false);
			WarRoomManager.UI.Room.SetActive(true);
			WarRoomManager.UI.Room.Setup(room);
			WarRoomManager.UI.Menu.SetPathName(room.quest.name);
		}

		/// <summary>
		/// Fetches rooms with the search-area filter when any area ids are set, otherwise the
		/// unfiltered list, and stores the result.
		/// </summary>
		IEnumerator RoomLoad()
		{
			Nordatro.SceneFront.TryShowLoading(true, true);

			int sequence = WarRoomManager.State.DeckSequence;
			List<int> searchIds = WarRoomManager.State.SearchAreaIds;

			Model.RoomList list = null;

			if(searchIds != null && 0 < searchIds.Count)
			{
				ApiCall.GetFilteredRooms(sequence, searchIds.ToArray(), (call)=> list = call);
			}

			else
			{
				ApiCall.GetRooms(sequence, (call)=> list = call);
			}

			while(list == null) yield return null;

			WarRoomManager.Data.SetRoom(list);
		}

		/// <summary>
		/// Clears any chosen room, rebuilds the room list with the guild-member sort, and shows the
		/// lobby over a blurred world map.
		/// </summary>
		void RoomList()
		{
			Nordatro.SceneFront.TryShowLoading(false, true);

			WarRoomManager.State.RoomId = 0;
			WarRoomManager.State.RoomNumber = null;

			WarRoomManager.Data.CreateRoomList(Nordatro.GameData.MultiGuildMemberSort);

			WarRoomManager.UI.EventBG.SetActive(false);
			WarRoomManager.UI.Deck.SetActive(false);
			WarRoomManager.UI.Room.SetActive(false);
			WarRoomManager.UI.Area.SetActive(false);
			WarRoomManager.UI.WorldMap.SetActive(true);
			WarRoomManager.UI.WorldMap.SetBlur(true);
			WarRoomManager.UI.Lobby.SetActive(true);
			WarRoomManager.UI.Lobby.Setup();

			WarRoomManager.UI.Menu.ResetPathName();

			Global.UI.Manager.TryAction(manager=> manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiListEntry));
		}

		/// <summary>
		/// Clears any chosen room and opens the room-number search screen.
		/// </summary>
		void RoomSearch()
		{
			WarRoomManager.State.RoomId = 0;
			WarRoomManager.State.RoomNumber = null;

			WarRoomManager.UI.Deck.SetActive(false);
			WarRoomManager.UI.Room.SetActive(false);
			WarRoomManager.UI.Search.SetActive(true);

			Global.UI.Manager.TryAction(manager=> manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiNumberEntry));
		}

		/// <summary>
		/// Reads RoomId and RoomNumber and clears them before acting, so each join request is used
		/// only once. A number takes precedence over an id; with neither set, the flow reloads.
		/// </summary>
		IEnumerator RoomJoin()
		{
			Nordatro.SceneFront.TryShowLoading(true, true);

			int roomId		= WarRoomManager.State.RoomId;
			string number	= WarRoomManager.State.RoomNumber;
			WarRoomManager.State.RoomId = 0;
			WarRoomManager.State.RoomNumber = null;

			if( ! string.IsNullOrEmpty(number))
			{
				var search = SearchRoom(number);
				while(search.MoveNext()) yield return null;
			}

			else if(0 < roomId)
			{
				var enter = EnterRoom(roomId);
				while(enter.MoveNext()) yield return null;
			}

			else
			{
				ReloadEvent();
			}
		}

		/// <summary>
		/// Enters room `id` with the current deck and acts on the returned status.
		/// </summary>
		IEnumerator EnterRoom(int id)
		{
			int deck = WarRoomManager.State.DeckSequence;


			Model.RoomEnterResult result = null;
			ApiCall.EnterRoom(id, deck, (call)=> result = call);
			while(result == null) yield return null;

			WarRoomManager.Data.SetStamp(result.stamps);

			Model.Room room = result.room;
			// For "Full" and "NotFound" a fixed default message is shown, unless the server sent
			// its own error_message.
			if("Full" == room.status)
			{
				var message = "人数オーバーです";
				if( ! string.IsNullOrEmpty(room.error_message)) message = room.error_message;
				OpenAccident(message);
			}
			else if("NotFound" == room.status)
			{
				var message = "ホストが抜けたためルームから退出します";
				if( ! string.IsNullOrEmpty(room.error_message)) message = room.error_message;
				OpenAccident(message);
			}
			else if("Matching" == room.status || string.IsNullOrEmpty(room.error_message))
			{
				if(!room.limited)
				{
					var loadBanner = WarRoomManager.Asset.LoadAreaBanner(room.area.texture_id);
					while(loadBanner.MoveNext()) yield return null;
				}

				WarRoomManager.State.RoomId = room.id;
				WarRoomManager.UI.Lobby.SetActive(false);
				WarRoomManager.UI.Search.SetActive(false);
				WarRoomManager.UI.Room.SetActive(true);
				WarRoomManager.UI.Room.Setup(room);

				WarRoomManager.UI.Menu.SetPathName(room.quest.name);
			}
			else
			{
				OpenAccident(room.error_message);
			}
		}

		/// <summary>
		/// Looks up a room by its number. On success it goes on to EnterRoom with the found id, so
		/// both join paths end in the same status handling.
		/// </summary>
		IEnumerator SearchRoom(string number)
		{
			Model.SearchRoomResult result = null;
			ApiCall.SearchRoom(number, (call)=> result = call);
			while(result == null) yield return null;

			if("Full" == result.result)
			{
				var message = "人数オーバーです";
				if( ! string.IsNullOrEmpty(result.error_message)) message = result.error_message;
				OpenAccident(message);
			}
			else if("NotFound" == result.result)
			{
				var message = "部屋が見つかりませんでした";
				if( ! string.IsNullOrEmpty(result.error_message)) message = result.error_message;
				OpenAccident(message);
			}
			else if("Entered" == result.result || string.IsNullOrEmpty(result.error_message))
			{
				var enter = EnterRoom(result.room.id);
				while(enter.MoveNext()) yield return null;
			}
			else
			{
				OpenAccident(result.error_message);
			}
		}


		/// <summary>
		/// Hides the loading overlay before showing the dialog, so the message is not covered.
		/// </summary>
		void OpenAccident(string message)
		{
			Nordatro.SceneFront.TryShowLoading(false, true);

			WarRoomManager.Front.Accident.Show(message, ReloadEvent);
		}

		void ReloadEvent()
		{
			WarRoomManager.State.SendEvent(EventKey.Reload);
		}
	}
}
