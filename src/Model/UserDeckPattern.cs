/*
 * Serializable deck pattern: id, sequence, name, and arrays of user jobs and weapons.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class UserDeckPattern
	{
		public int id;

		public int sequence;

		public string name;

		public UserJob[] user_jobs;

		public UserWeapon[] user_weapons;
	}
}
