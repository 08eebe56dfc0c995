using System;

namespace Model
{
	/// <summary>
	/// Serializable linked user with name, job texture and an expire time.
	/// </summary>
	[Serializable]
	public class LinkedUser
	{
		public int user_id;
		public string name;
		public int job_texture_id;
		public int expire_time;
	}
}
