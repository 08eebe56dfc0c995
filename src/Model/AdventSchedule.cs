/*
 * Serializable advent schedule entries, each with a banner texture id, span and status, plus an
 * ApiResponse subclass that returns them as an array.
 */
using System;

namespace Model
{
	[Serializable]
	public class AdventSchedule
	{
		public int banner_texture_id;
		public string span;
		public string status;
	}

	[Serializable]
	public class AdventScheduleList : ApiResponse
	{
		public AdventSchedule[] advent_schedules;
	}
}
