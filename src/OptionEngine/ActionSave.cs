/*
 * Saves the option settings. Prefs are copied through the Notification helper, and the current
 * GameData values are sent to the server in one request.
 */
using Nordatro;
using Nordatro.UI;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace OptionEngine
{
	/// <summary>
	/// 設定保存のアクションを提供します。
	/// </summary>
	public class ActionSave : OptionActionTask
	{
		protected override string info
		{
			get
			{
				return "Save";
			}
		}

		protected override void OnExecute()
		{
			Nordatro.Notification.OptionCopyPrefs();

			// Volumes are sent as whole percentages: 0.755 becomes 75 because the cast truncates.
			// hide_world_messages is the inverse of SingleLineMessage.
			var request = new ApiCall.UpdateOptionsRequest()
			{
				bgm_volume = (int)(GameData.VolumeBGM * 100f),
				voice_volume = (int)(GameData.VolumeVoice * 100),
				se_volume = (int)(GameData.VolumeSE * 100f),
				ridy_voice_volume = (int)(GameData.VolumeRidy * 100f),
				push_sound = (int)GameData.Notification,
				enable_gyro = GameData.InputGyro,
				hide_world_messages = !GameData.SingleLineMessage,
				enable_all_push = GameData.PushAll,
				enable_pvp_push = GameData.PushPvP,
				enable_guild_chat_push = GameData.PushGuildChat,
				enable_guild_invite_push = GameData.PushGuildInvite,
				enable_news_push = GameData.PushNews,
				enable_hunt_finish_push = GameData.PushMission,
				enable_repair_finish_push = GameData.PushRepair,
				enable_mp_recover_push = GameData.PushRecovery,
				show_footprint_messages = GameData.FootprintLog,
				show_world1_messages = GameData.ChatLogWorld1,
				show_world2_messages = GameData.ChatLogWorld2,
				show_world3_messages = GameData.ChatLogWorld3,
				show_area_messages = GameData.ChatLogArea,
				show_guild_messages = GameData.ChatLogGuild,
				show_private_messages = GameData.ChatLogInfo
			};

			// The response is ignored, and the action ends right after the request is issued,
			// without waiting for a reply.
			ApiCall.UpdateOptions(request, (Model.EmptyResponse response) =>
			{
			});

			EndAction();
		}
	}
}
