/*
 * Holds the guild scene's UI canvas and its separate UI camera object. It exposes every serialized
 * guild panel through read-only properties, so other code reaches each guild screen through this
 * one object. SetActive switches the camera object and the canvas together.
 */
using UnityEngine;

namespace Guild.UI
{
	public class UICanvas : MonoBehaviour
	{
		[SerializeField]
		GameObject uiCamera = null;

		public void SetActive(bool value)
		{
			// The camera object and the canvas are always set to the same value, with the camera
			// switched first.
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}

		#region Component

		/// <summary>
		/// Each property below hands back the inspector-assigned reference as is. Nothing is
		/// created here, so a reference left unassigned in the scene stays null.
		/// </summary>
		[SerializeField]
		UIPortal uiPortal = null;
		public UIPortal Portal
		{ get { return uiPortal; } }

		[SerializeField]
		UIRoom uiRoom = null;
		public UIRoom Room
		{ get { return uiRoom; } }

		[SerializeField]
		GuildSearch guildSearch = null;
		public GuildSearch GuildSearch
		{ get { return guildSearch; } }

		[SerializeField]
		GuildJoinList guildJoinList = null;
		public GuildJoinList GuildJoinList
		{ get { return guildJoinList; } }

		[SerializeField]
		GuildRequest guildRequest = null;
		public GuildRequest GuildRequest
		{ get { return guildRequest; } }

		[SerializeField]
		GuildCreate guildCreate = null;
		public GuildCreate GuildCreate
		{ get { return guildCreate; } }

		[SerializeField]
		GuildMember guildMember = null;
		public GuildMember GuildMember
		{ get { return guildMember; } }

		[SerializeField]
		GuildRole guildRole = null;
		public GuildRole GuildRole
		{ get { return guildRole; } }

		[SerializeField]
		GuildSetting guildSetting = null;
		public GuildSetting GuildSetting
		{ get { return guildSetting; } }

		[SerializeField]
		MemberRecruit memberRecruit = null;
		public MemberRecruit MemberRecruit
		{ get { return memberRecruit; } }

		[SerializeField]
		MemberRequest memberRequest = null;
		public MemberRequest MemberRequest
		{ get { return memberRequest; } }

		[SerializeField]
		CutinCharacter cutinCharacter = null;
		public CutinCharacter CutinCharacter
		{ get { return cutinCharacter; } }

		[SerializeField]
		GuildEmblem guildEmblem = null;
		public GuildEmblem GuildEmblem
		{ get { return guildEmblem; } }

		#endregion Component
	}
}
