/*
 * Runs one guild join-request step chosen by type: Load fetches the guild's pending join requests,
 * loads and shows a request character cut-in, and opens the request panel; List refreshes that
 * panel; Join accepts the request of the user id held in shared state. Load and Join run as
 * iterators that OnUpdate steps once per frame, and the action ends when the iterator finishes.
 * List sets no iterator, so it ends on its first update. OnStop hides the loading overlay that
 * Load and Join show.
 */
using System;
using System.Collections;
using UnityEngine;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace Guild.Task
{
	public class ActionRoomRequest : GuildActionTask
	{
		public Type type;

		protected override string info { get { return "Request" + type; } }
		private IEnumerator enumerator;

		protected override void OnExecute ()
		{
			base.OnExecute ();

			if (type == Type.Load) {
				Nordatro.SceneFront.TryShowLoading (true, true);
				enumerator = LoadRequest ();
			}

			if (type == Type.List) {
				ListRequest ();
			}

			if (type == Type.Join) {
				Nordatro.SceneFront.TryShowLoading (true, true);
				enumerator = JoinRequest ();
			}
		}

		protected override void OnUpdate()
		{
			// When MoveNext returns false the request coroutine has finished, and clearing it lets
			// the check below end the action on the same frame.
			if (enumerator != null && !enumerator.MoveNext ()) {
				enumerator = null;
			}

			if (enumerator == null) {
				EndAction ();
			}
		}

		protected override void OnStop ()
		{
			if (type == Type.Load || type == Type.Join) {
				Nordatro.SceneFront.TryShowLoading (false, true);
			}
		}

		protected override void OnBack ()
		{
			if (type == Type.List) {
				GuildManager.State.RoomState = RoomState.None;
			}
		}

		private IEnumerator LoadRequest()
		{
			int guildId = GuildManager.State.MyGuildId;

			Model.GuildJoinRequestList list = null;
			ApiCall.GetGuildJoinRequests (guildId, 
				(Model.GuildJoinRequestList res) => {
					list = res;
				});
			
			// Waits one frame at a time until the API callback assigns the list.
			while (list == null) {
				yield return null;
			}

			GuildManager.Data.SetGuildJoinRequestList (list);
			GuildManager.Data.ShuffleRequestCharacters ();

			var character = GuildManager.Data.RequestCharacter;

			var load = GuildManager.Asset.LoadCharacter (character);
			while (load.MoveNext ()) yield return null;

			GuildManager.UI.Room.SetActive (false);

			GuildManager.Front.Menu.SetPathName ("ギルド加入希望者");
			GuildManager.UI.CutinCharacter.Show (character);

			GuildManager.UI.MemberRequest.SetActive (true);
			GuildManager.UI.MemberRequest.Setup ();

			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>
				.TryAction((Global.UI.Manager manager) => {
					manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.GuildMemberApplicant);
				});
		}

		private void ListRequest()
		{
			GuildManager.UI.MemberRequest.Refresh ();
		}

		private IEnumerator JoinRequest()
		{
			int guildId = GuildManager.State.MyGuildId;
			int userId = GuildManager.State.UserId;
			// The id is read and then reset to 0 in shared state, so each selected user id is used
			// once.
			GuildManager.State.UserId = 0;
			var request = GuildManager.Data.RequestUsers.FindData ((Model.GuildJoinRequest ru) => {
				return ru.user.id == userId;
			});
			// If the user is not in the loaded request list, the coroutine stops and the action
			// ends without calling the API.
			if (request == null)
				yield break;

			Model.GuildResult result = null;
			ApiCall.AcceptGuildJoinRequest (guildId, userId, 
				(Model.GuildResult res) => {
					result = res;
				});
			
			while (result == null) {
				yield return null;
			}
			GuildManager.UI.MemberRequest.SetLockUser (userId);
			Nordatro.SceneFront.TryShowConfirm (request.user.name + "さんがギルドに加入しました！", () => {
				GuildManager.State.RoomState = RoomState.None;
			});
		}

		public enum Type
		{
			Load,
			List,
			Join,
		}
	}
}
