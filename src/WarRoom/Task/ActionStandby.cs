/*
 * Resets the war room to a blank standby state and waits for the scene to load before starting a
 * new session. OnExecute closes the room, hides every UI and front panel, clears state and data,
 * and starts clearing assets. OnUpdate first runs that clear to the end, one step per frame. Once
 * the scene is loaded, it copies the page's entry parameters into State, starts the BGM, resets
 * the page and ends. OnStop turns the UI and front roots back on.
 */
namespace WarRoom.Task
{
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using UnityEngine;
	using System.Collections;

	public class ActionStandby : WarRoomActionTask 
	{
		IEnumerator assetClear;


		protected override string info 
		{
			get
			{
				return "Standby";
			}
		}

		protected override void OnExecute()
		{
			base.OnExecute();

			WarRoomManager.State.RoomClose();

			WarRoomManager.UI.SetActive(false);
			WarRoomManager.UI.EventBG.SetActive(false);
			WarRoomManager.UI.WorldMap.SetActive(false);
			WarRoomManager.UI.Menu.SetActive(false);
			WarRoomManager.UI.Menu.SetPathPosition(UI.PathPosition.Bottom, false);
			WarRoomManager.UI.Menu.Item.SetActive(false);
			WarRoomManager.UI.Menu.Item.Restart();
			WarRoomManager.UI.Menu.ResetPathName();
			WarRoomManager.UI.Area.SetActive(false);
			WarRoomManager.UI.Area.Tween.Reset();
			WarRoomManager.UI.Advent.SetActive(false);
			WarRoomManager.UI.Quest.SetActive(false);
			WarRoomManager.UI.Deck.SetActive(false);
			WarRoomManager.UI.Deck.Clear();
			WarRoomManager.UI.Lobby.SetActive(false);
			WarRoomManager.UI.Room.SetActive(false);
			WarRoomManager.UI.Search.SetActive(false);
			WarRoomManager.UI.Search.Clear();

			WarRoomManager.Front.SetActive(false);
			WarRoomManager.Front.EnableReceiver(false);
			WarRoomManager.Front.Accident.SetActive(false);
			WarRoomManager.Front.ItemConfirm.SetActive(false);
			WarRoomManager.Front.EventUnlock.SetActive(false);
			WarRoomManager.Front.StampList.SetActive(false);

			WarRoomManager.State.Clear();
			WarRoomManager.Data.Clear();

			// Clearing assets is a coroutine, and OnUpdate drives it.
			assetClear = WarRoomManager.Asset.Clear();

			Global.UI.Manager.TryAction(manager=> manager.OneLineLog.SetReducedSize(false));
		}

		protected override void OnStop()
		{
			WarRoomManager.UI.SetActive(true);
			WarRoomManager.Front.SetActive(true);
		}

		protected override void OnUpdate()
		{
			if(assetClear != null)
			{
				// Nothing else happens until the asset clear has finished.
				if(assetClear.MoveNext()) return;
				else assetClear = null;
			}

			if(WarRoomManager.Scene.IsLoad)
			{
				if(WarRoomManager.Page.role != RoleType.None)
				{
					WarRoomManager.State.SetRoll(WarRoomManager.Page.role);
				}

				if(0 < WarRoomManager.Page.areaId)
				{
					WarRoomManager.State.AreaId = WarRoomManager.Page.areaId;
					// A quest id is applied only together with a positive area id.
					if(0 < WarRoomManager.Page.questId)
					{
						WarRoomManager.State.QuestId = WarRoomManager.Page.questId;
					}
				}

				// The area name is copied only when search area ids are present.
				if(WarRoomManager.Page.searchAreaIds != null)
				{
					WarRoomManager.State.SearchAreaIds = WarRoomManager.Page.searchAreaIds;
					WarRoomManager.State.SearchAreaName = WarRoomManager.Page.searchAreaName;
				}

				if(WarRoomManager.Page.keepBgm == false)
				{
					Nordatro.SoundController.PlayBGM(Nordatro.Sound.BGM.Mission);
				}

				// Resets the page so its parameters are not applied a second time on a later
				// standby.
				WarRoomManager.Page.Reset();

				EndAction();
			}
		}
	}
}
