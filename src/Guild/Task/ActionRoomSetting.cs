/*
 * Shows the guild settings panel or sends pending setting changes to the server, chosen by type.
 * For Update, UpdateSetting reads four pending values from shared guild state in order: name,
 * description, plan type and join type. It sends each one that is set, waits for its call to
 * finish, then clears it. Name and description also wait for the user to close a confirmation.
 * OnUpdate steps that iterator once per frame and ends the action when it finishes, and OnStop
 * hides the loading overlay.
 */
using System;
using System.Collections;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace Guild.Task
{
	public class ActionRoomSetting : GuildActionTask
	{
		public Type type;

		protected override string info { get { return "Setting" + type; } }
		private IEnumerator enumerator;

		protected override void OnExecute ()
		{
			base.OnExecute ();

			if (type == Type.Show) {
				ShowSetting ();
			}

			if (type == Type.Update) {
				Nordatro.SceneFront.TryShowLoading (true, true);
				enumerator = UpdateSetting ();
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null && !enumerator.MoveNext ())
			{
				enumerator = null;
			}

			if (enumerator == null)
			{
				EndAction ();
			}
		}

		protected override void OnStop ()
		{
			if (type == Type.Update) {
				Nordatro.SceneFront.TryShowLoading (false, true);
			}
		}

		protected override void OnBack ()
		{
			if (type == Type.Show) {
				// Back leaves the settings room only when Close reports true.
				if (GuildManager.UI.GuildSetting.Close ()) {
					GuildManager.State.RoomState = RoomState.None;
				}
			}
		}

		public void ShowSetting ()
		{
			// A panel that is already open is only refreshed; otherwise it is activated first and
			// then set up.
			if (GuildManager.UI.GuildSetting.IsActive) {
				GuildManager.UI.GuildSetting.Refresh ();
			} else {
				GuildManager.UI.GuildSetting.SetActive (true);
				GuildManager.UI.GuildSetting.Setup ();
			}

			GuildManager.Front.Menu.SetPathName ("ギルド設定");
			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>
				.TryAction((Global.UI.Manager manager) => {
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.GuildSetting);
			});
		}

		private IEnumerator UpdateSetting()
		{
			int guildId = GuildManager.State.MyGuildId;

			var guildName = GuildManager.State.GuildName;
			// A null or empty name means no pending change. After the update the field is set to
			// null so the same name is not sent again.
			if (!string.IsNullOrEmpty (guildName)) {
				Nordatro.SceneFront.TryShowLoading (true, true);
				var update = UpdateName (guildId, guildName);
				while (update.MoveNext ()) yield return null;
				GuildManager.State.GuildName = null;
			}

			var description = GuildManager.State.GuildDescription;
			if (!string.IsNullOrEmpty (description)) {
				Nordatro.SceneFront.TryShowLoading (true, true);
				var update = UpdateDescription (guildId, description);
				while (update.MoveNext ()) yield return null;
				GuildManager.State.GuildDescription = null;
			}

			int planType = GuildManager.State.GuildPlanType;
			// Plan and join types use 0 for no change; only positive values are sent, and then
			// they are reset to 0.
			if (0 < planType) {
				Nordatro.SceneFront.TryShowLoading (true, true);
				var update = UpdatePlanType (guildId, planType);
				while (update.MoveNext ()) yield return null;
				GuildManager.State.GuildPlanType = 0;
			}

			int joinType = GuildManager.State.GuildJoinType;
			if (0 < joinType) {
				Nordatro.SceneFront.TryShowLoading (true, true);
				var update = UpdateJoinType (guildId, joinType);
				while (update.MoveNext ()) yield return null;
				GuildManager.State.GuildJoinType = 0;
			}
		}

		private IEnumerator UpdateName(int id, string name)
		{
			Model.GuildUpdateResult result = null;
			ApiCall.UpdateGuildName (id, name, 
				(Model.GuildUpdateResult res) => {
					result = res;
				});

			while (result == null) {
				yield return null;
			}

			GuildManager.Data.GuildUpdateResult (result);
			// The overlay is hidden before the confirmation so the dialog can be seen;
			// UpdateSetting shows it again for the next field.
			Nordatro.SceneFront.TryShowLoading (false, true);

			string message = ("ギルド名を[{0}]に変更しました");
			message = string.Format (message, result.guild.name);
			// opened stays true until the confirm callback runs, so the iterator holds until the
			// user dismisses the message.
			bool opened = true;
			Nordatro.SceneFront.TryShowConfirm (message, () => {
				opened = false;
			});
			while (opened) {
				yield return null;
			}
		}

		private IEnumerator UpdateDescription(int id, string description)
		{
			Model.GuildUpdateResult result = null;
			ApiCall.UpdateGuildDescription (id, description, 
				(Model.GuildUpdateResult res) => {
					result = res;
				});

			while (result == null) {
				yield return null;
			}

			GuildManager.Data.GuildUpdateResult (result);
			Nordatro.SceneFront.TryShowLoading (false, true);
			string message = ("ギルド説明文を[{0}]に変更しました");
			message = string.Format (message, result.guild.description);
			bool opened = true;
			Nordatro.SceneFront.TryShowConfirm (message, () => {
				opened = false;
			});
			while (opened) {
				yield return null;
			}
		}

		private IEnumerator UpdatePlanType(int id, int planType)
		{
			Model.GuildUpdateResult result = null;
			ApiCall.UpdateGuildPlanType (id, planType, (Model.GuildUpdateResult res) => {
				result = res;
			});
			while (result == null) {
				yield return null;
			}

			// Plan and join type updates store the result but show no confirmation.
			GuildManager.Data.GuildUpdateResult (result);
		}

		private IEnumerator UpdateJoinType(int id, int joinType)
		{
			Model.GuildUpdateResult result = null;
			ApiCall.UpdateGuildJoinType (id, joinType, (Model.GuildUpdateResult res) => {
				result = res;
			});
			while (result == null) {
				yield return null;
			}

			GuildManager.Data.GuildUpdateResult (result);
		}

		public enum Type
		{
			Show,
			Update,
		}
	}
}
