using System;

namespace Model
{
	/// <summary>
	/// A cheered user's name, leader weapon and current job, plus a list response for them.
	/// </summary>
	[Serializable]
	public class CheeredUser
	{
		public string name;
		public UserWeapon leader_user_weapon;
		public Job current_job;
	}

	[Serializable]
	public class CheeredUserList : ApiResponse
	{
		public CheeredUser[] cheered_users;
	}
}
