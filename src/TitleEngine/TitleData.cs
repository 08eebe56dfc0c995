/*
 * Keeps the login response and copies its settings into global state: user code, scenario version,
 * sound volumes, and notification and chat-log flags. The whole result then goes to UserManager.
 */
using Menu;
using Model;

namespace TitleEngine
{
    public class TitleData
    {
        public LoginResult Login { get; private set; }

        /// <summary>
        /// Login is assigned before any field is read, so a null argument leaves Login null and
        /// then throws at login.user_code.
        /// </summary>
        public void SetLoginResult(LoginResult login)
        {
            Login = login;

            Nordatro.PersonalData.UserCode = login.user_code;

            Nordatro.GameData.ScenarioVersion = login.scenario_version;
            Nordatro.GameData.ShowSerialCode = login.show_serial;
            // Server volumes are percentages, and dividing by 100f maps them to 0–1, so 80 becomes
            // 0.8.
            Nordatro.SoundController.SetVolumeBGM(login.bgm_volume / 100f, true);
            Nordatro.SoundController.SetVolumeVoice(login.voice_volume / 100f, true);
            Nordatro.SoundController.SetVolumeSE(login.se_volume / 100f, true);
            Nordatro.SoundController.SetVolumeRidyVoice(login.ridy_voice_volume / 100f, true);
            // The numeric push_sound value is cast directly to ApiCall.SoundOption, so it has to
            // match that enum's values.
            Nordatro.GameData.Notification = (ApiCall.SoundOption)login.push_sound;
            Nordatro.GameData.InputGyro = login.enable_gyro;
            // Inverted: a true hide_world_messages turns SingleLineMessage off.
            Nordatro.GameData.SingleLineMessage = !login.hide_world_messages;
            Nordatro.GameData.PushAll = login.enable_all_push;
            Nordatro.GameData.PushPvP = login.enable_pvp_push;
            Nordatro.GameData.PushGuildChat = login.enable_guild_chat_push;
            Nordatro.GameData.PushGuildInvite = login.enable_guild_invite_push;
            Nordatro.GameData.PushNews = login.enable_news_push;
            Nordatro.GameData.PushMission = login.enable_hunt_finish_push;
            Nordatro.GameData.PushRepair = login.enable_repair_finish_push;
            Nordatro.GameData.PushRecovery = login.enable_mp_recover_push;
            Nordatro.GameData.FootprintLog = login.show_footprint_messages;
            Nordatro.GameData.ChatLogWorld1 = login.show_world1_messages;
            Nordatro.GameData.ChatLogWorld2 = login.show_world2_messages;
            Nordatro.GameData.ChatLogWorld3 = login.show_world3_messages;
            Nordatro.GameData.ChatLogArea = login.show_area_messages;
            Nordatro.GameData.ChatLogGuild = login.show_guild_messages;
            Nordatro.GameData.ChatLogInfo = login.show_private_messages;
            // Runs last, after every GameData and sound setting is applied.
            UserManager.SetLoginData(login);
        }

    }
}
