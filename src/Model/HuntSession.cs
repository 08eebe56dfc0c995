using System;

namespace Model
{
	/// <summary>
	/// Serializable hunt session with deck, quest, status, timing and a Notification, plus a list
	/// response.
	/// </summary>
	[Serializable]
	public class HuntSession : ApiResponse
	{
		public int id;
		public int user_deck_id;
		public int hunt_quest_id;
		public string status;
		/// <summary>
		/// finish_time, finished and time_left are all sent separately.
		/// </summary>
		public int finish_time;
		public bool finished;
		public int time_left;
		public Notification notification;
	}

	[Serializable]
	public class HuntSessionList : ApiResponse
	{
		public HuntSession[] hunt_sessions;
	}
}
