/*
 * Maps event names to per-platform token pairs and reports a named event through
 * Adjust.trackEvent; a name missing from the table is dropped without any report.
 */
using System.Collections.Generic;
using Nordatro;

public static class AdjustEvent
{
	/// <summary>
	/// The first ten keys come from Tutee values through ToString, so renaming an enum member
	/// changes its key; the last two are string literals. The collection initializer adds entries
	/// one by one, so a duplicate key throws when the class is first used.
	/// </summary>
	private static Dictionary<string, AdjustEventPair> list = new Dictionary<string, AdjustEventPair>
	{
		{
			Tutee.DownloadFirst.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_DOWNLOAD_FIRST", "ANDROID_EVENT_TOKEN_DOWNLOAD_FIRST")
		},
		{
			Tutee.DownloadSecond.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_DOWNLOAD_SECOND", "ANDROID_EVENT_TOKEN_DOWNLOAD_SECOND")
		},
		{
			Tutee.DownloadThird.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_DOWNLOAD_THIRD", "ANDROID_EVENT_TOKEN_DOWNLOAD_THIRD")
		},
		{
			Tutee.DownloadLast.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_DOWNLOAD_LAST", "ANDROID_EVENT_TOKEN_DOWNLOAD_LAST")
		},
		{
			Tutee.ScenarioSideA.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_SCENARIO_SIDE_A", "ANDROID_EVENT_TOKEN_SCENARIO_SIDE_A")
		},
		{
			Tutee.ScenarioSideB.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_SCENARIO_SIDE_B", "ANDROID_EVENT_TOKEN_SCENARIO_SIDE_B")
		},
		{
			Tutee.BattleSlide.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_BATTLE_SLIDE", "ANDROID_EVENT_TOKEN_BATTLE_SLIDE")
		},
		{
			Tutee.HomeSlide.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_HOME_SLIDE", "ANDROID_EVENT_TOKEN_HOME_SLIDE")
		},
		{
			Tutee.QuestSelect.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_QUEST_SELECT", "ANDROID_EVENT_TOKEN_QUEST_SELECT")
		},
		{
			Tutee.BattleTutee.ToString(), new AdjustEventPair("IOS_EVENT_TOKEN_BATTLE_TUTEE", "ANDROID_EVENT_TOKEN_BATTLE_TUTEE")
		},
		{
			"TutorialFinish", new AdjustEventPair("IOS_EVENT_TOKEN_TUTORIAL_FINISH", "ANDROID_EVENT_TOKEN_TUTORIAL_FINISH")
		},
		{
			"ResetMarathon", new AdjustEventPair("IOS_EVENT_TOKEN_RESET_MARATHON", "ANDROID_EVENT_TOKEN_RESET_MARATHON")
		},
	};
	/// <summary>
	/// Matching is exact and case-sensitive. A null name throws from ContainsKey, and an unknown
	/// name returns without tracking anything.
	/// </summary>
	public static void Send(string eventName)
	{
		if (list.ContainsKey(eventName))
		{
			var token = list[eventName].android;
			Adjust.trackEvent(token, null);
		}
	}
}

/// <summary>
/// Holds one event's iOS and Android token strings, exactly as given to the constructor.
/// </summary>
public class AdjustEventPair
{
	public string ios;
	public string android;

	public AdjustEventPair(string iosToken, string androidToken)
	{
		ios = iosToken;
		android = androidToken;
	}
}
