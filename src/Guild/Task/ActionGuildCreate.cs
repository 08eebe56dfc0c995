/*
 * A guild creation task whose type selects one step: Reset fills the form defaults, Menu opens the
 * creation screen, and Submit sends the create request. OnExecute runs the chosen step. OnUpdate
 * advances the Submit coroutine once per frame and ends the action when it finishes. For Reset and
 * Menu, no coroutine is set, so the action ends on the first update.
 */
using System.Collections;

using Nordatro;
using Guild.UI;
using Model;
using Sound = Nordatro.Sound;

namespace Guild.Task
{
	public class ActionGuildCreate : GuildActionTask
	{
		public enum Type { Reset, Menu, Submit, }
		public Type type;

		private IEnumerator enumerator;

		protected override string info 
		{
			get { return "Create" + type; } 
		}
		
		protected override void OnExecute()
		{
			base.OnExecute();

			if (type == Type.Reset) CreateReset();

			if (type == Type.Menu)
			{
				CreateMenu();
			}

			// 決定を試みた場合
			if (type == Type.Submit)
			{
				SceneFront.TryShowLoading(true, true);
				enumerator = CreateGuild();
			}
		}

		protected override void OnUpdate()
		{
			// When MoveNext returns false, the coroutine has finished, so it is dropped and
			// EndAction runs in the same frame.
			if (enumerator != null && !enumerator.MoveNext())
			{
				enumerator = null;
			}

			if (enumerator == null)
			{
				EndAction();
			}
		}

		protected override void OnBack()
		{
			// The state goes back to None only when Close reports that it closed the creation
			// screen.
			if (type == Type.Menu && GuildManager.UI.GuildCreate.Close())
			{
				GuildManager.State.PortalState = PortalState.None;
			}
		}

		// Private
		private void CreateReset()
		{
			// 入力項目リセット
			GuildManager.State.ResetGuild();

			// 派遣プラン、最初の項目をデフォルトにしておく
			var planType = GuildManager.Data.DefaultGuildPlanType();
			// Needs MyGuild with at least one plan type, because DefaultGuildPlanType returns null
			// otherwise.
			GuildManager.State.GuildPlanType = planType.id;

			// 加入タイプも最初にデフォルトにしておく
			var joinType = GuildManager.Data.DefaultGuildJoinType();
			GuildManager.State.GuildJoinType = joinType.id;
		}

		private void CreateMenu()
		{
			GuildManager.Front.Menu.SetPathName("ギルド結成");
			GuildManager.UI.GuildCreate.SetActive(true);
			GuildManager.UI.GuildCreate.Setup();

			// BGM変更
			SoundController.PlayBGM(Sound.BGM.Mission);
		}

		private IEnumerator CreateGuild()
		{
			// 入力項目
			string guildName = GuildManager.State.GuildName;
			string description = "よろしくお願いします！";
			int planType = GuildManager.State.GuildPlanType;
			int joinType = GuildManager.State.GuildJoinType;

			// 結果格納場所
			GuildCreateResult result = null;

			// ギルド結成API
			ApiCall.CreateGuild(guildName, description, planType, joinType,
				(GuildCreateResult res) => { result = res; } );

			// API受信まで待機
			while (result == null)
			{
				// The API callback can arrive on a later frame, so the coroutine yields until the
				// callback has set result.
				yield return null;
			}

			// A null or empty error message counts as success.
			if (string.IsNullOrEmpty(result.error_message))
			{
				/* API 成功、メニューシーンに戻る */

				GuildManager.State.JoinGuildId = result.guild.id;

				string message = "[{0}]を\n結成しました。";
				message = string.Format(message, result.guild.name);

				SceneFront.TryShowLoading(false, true);
				SceneFront.TryShowConfirm(message, ResultSuccess);
			}
			else
			{
				/* API 失敗、結成メニューに戻る */

				SceneFront.TryShowLoading(false, true);
				SceneFront.TryShowConfirm(result.error_message, ResultError);
			}

		}

		private void ResultSuccess()
		{
			// Runs after the player confirms the success message, copying the new guild's id into
			// MyGuildId.
			GuildManager.State.MyGuildId = GuildManager.State.JoinGuildId;
		}

		private void ResultError()
		{
			// Setting the portal state back to Create shows the creation menu again so the input
			// can be corrected.
			GuildManager.State.PortalState = PortalState.Create;
		}
	}
}
