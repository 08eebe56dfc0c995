/*
 * Serializable login response. It carries the session identity, agreement and scenario versions,
 * which tutorial popups to show, sound, gyro, push and chat-visibility settings, and voice
 * entries.
 */
using System;

namespace Model
{
	[Serializable]
	public class LoginResult : ApiResponse
	{
		public int user_id;
		public string user_code;
		/// <summary>
		/// session_id and encryption_key are plain strings in the response.
		/// </summary>
		public string session_id;
		public string encryption_key;
		public int agreement_version;
		public int scenario_version;
		public bool show_serial;

		// tutorial
		public bool tutorial_popup_supply;
		/// <summary>
		/// One tutorial_popup_* flag per feature.
		/// </summary>
		public bool tutorial_popup_reinforce;
		public bool tutorial_popup_repair;
		public bool tutorial_popup_gacha;
		public bool tutorial_popup_login_bonus;
		public bool tutorial_popup_deck;
		public bool tutorial_popup_chat;
		public bool tutorial_popup_link;
		public bool tutorial_popup_item;
		public bool tutorial_popup_multi;
		public bool tutorial_popup_serial;
		public bool tutorial_popup_pvp;
		public bool tutorial_popup_guild;

		public string comic_url;
		/// <summary>
		/// The four volumes and push_sound are ints; everything after them up to voices is a
		/// boolean setting.
		/// </summary>
		public int bgm_volume;
		public int voice_volume;
		public int se_volume;
		public int ridy_voice_volume;
		public int push_sound;
		public bool enable_gyro;
		public bool hide_world_messages;
		public bool enable_all_push;
		public bool enable_pvp_push;
		public bool enable_guild_chat_push;
		public bool enable_guild_invite_push;
		public bool enable_news_push;
		public bool enable_hunt_finish_push;
		public bool enable_repair_finish_push;
		public bool enable_mp_recover_push;
		/// <summary>
		/// The show_*_messages flags cover footprint, three world channels, area, guild and private
		/// chat.
		/// </summary>
		public bool show_footprint_messages;
		public bool show_world1_messages;
		public bool show_world2_messages;
		public bool show_world3_messages;
		public bool show_area_messages;
		public bool show_guild_messages;
		public bool show_private_messages;
		/// <summary>
		/// Voice entries of type LoginResult_Voice.
		/// </summary>
		public LoginResult_Voice[] voices;
	}
}
