using UnityEngine;
using Nordatro;
using Menu;

namespace GuildDetailEngine
{
    /// <summary>
    /// Shared state for the guild detail view; startFlag and guildId drive its state machine.
    /// </summary>
    public class GuildDetailSceneManager : SceneManager<GuildDetailSceneManager>
    {
        public enum SceneSendKey
        {
            /// <summary>
            /// Member names are sent as event strings, so they must match the names the conditions
            /// use.
            /// </summary>
            Standby,
            Load,
            Show,
        }

        [SerializeField]
        GuildDetailGeneral general;

        [SerializeField]
        GuildDetail detail;

        [SerializeField]
        Camera detailCamera;

        /// <summary>
        /// A value of zero means no guild is selected; Standby will not load.
        /// </summary>
        public int guildId;

        public void CameraEnable(bool value)
        {
            detailCamera.gameObject.SetActive(value);
        }

        /// <summary>
        /// Opens the detail of a guild: the standby state loads it once startFlag and guildId are
        /// set. Does nothing when the detail scene is not loaded.
        /// </summary>
        public static void Show(int guildId)
        {
            TryAction(manager =>
            {
                manager.guildId = guildId;
                manager.startFlag = true;
            });
        }

        public GuildDetailGeneral General
        {
            get { return general; }
        }

        public GuildDetail Detail
        {
            get { return detail; }
        }
    }
}
