/*
 * Holds one hunt quest as a read-only snapshot, built from the user's quest record and, when one
 * exists, its session. Running and IsConfirm derive status from the session fields.
 * MissionExtension finds the session's deck in the scene data, and WeaponLoad pairs a weapon id
 * with its broken flag for the asset loaders.
 */
using Nordatro;
using UnityEngine;
using Model;

namespace MissionEngine
{
/// <summary>
/// ミッションのデータ
/// </summary>
public class Mission
{
	/// <summary>
	/// ミッションのデータを作成
	/// </summary>
	public Mission (UserHuntQuest quest, HuntSession session)
	{
		this.ID = quest.hunt_quest_id;
		this.Number = quest.hunt_quest.number;
		this.Name = quest.hunt_quest.name;   
		this.Description = quest.hunt_quest.description;
		this.Cost = quest.hunt_quest.cost;
		this.Duration = quest.hunt_quest.duration;
		this.Difficulty = quest.hunt_quest.difficulty; 
		this.RewardItems = quest.hunt_quest.reward_item_ids;
		this.DropItems = quest.hunt_quest.drop_item_ids;
		this.ClearCount = quest.clear_count;

		// A SessionID of 0 means no session; in that case Status stays null and Finished, TimeLeft
		// and UserDeckID keep their defaults.
		this.SessionID = 0;
		if (session != null) {
			this.SessionID = session.id;
			this.Status = session.status;
			this.Finished = session.finished;
			this.TimeLeft = session.time_left;
			this.UserDeckID = session.user_deck_id;
		}
	}
	
	public int ID { get; private set; }
	
	public int Number { get; private set; }
	
	public string Name { get; private set; }
	
	public string Description { get; private set; }
	
	public int Cost { get; private set; }
	
	public int Duration { get; private set; }
	
	public int Difficulty { get; private set; }
	
	public int[] RewardItems { get; private set; }
	
	public int[] DropItems { get; private set; }
	
	public int ClearCount { get; private set; }

	public bool Finished { get; private set; }
	
	public int SessionID { get; private set; }
	
	public string Status { get; private set; }
	
	public int TimeLeft { get; private set; }
	
	public int UserDeckID { get; private set; }
	
	/// <summary>
	/// The only settable flag; setting it turns IsConfirm false.
	/// </summary>
	public bool Confirmed { get; set; }
	
	public bool Running {
		get {
			// Any positive session id counts as running, so 12 gives true and 0 gives false.
			return 0 < this.SessionID;
		}
	}
	
	public bool IsConfirm {
		get {
			// True only for a finished session that has not been confirmed yet.
			return this.Running && this.Finished && !this.Confirmed;
		}
	}
}

public static class MissionExtension
{
	public static Model.UserDeck UserDeck (this Mission mission)
	{
		// List.Find gives the type's default value when no deck has the mission's UserDeckID.
		return MissionScene.Data.UserDecks.Find (deck => deck.id == mission.UserDeckID);
	}
}

/// <summary>
/// Built by MissionState from deck weapons and passed to the MissionAsset weapon loaders.
/// </summary>
public struct WeaponLoad
{
	public int id;
	public bool isBreak;
	
	public WeaponLoad (int id, bool isBreak)
	{
		this.id = id;
		this.isBreak = isBreak;
	}
}

}
