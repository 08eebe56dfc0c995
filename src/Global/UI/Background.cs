/*
 * Holds the Inspector-set references to the background layers and two cameras and exposes them
 * read-only. Two property names differ from their fields: TacticsBar reads bar and GuildTop reads
 * guild.
 */
using UnityEngine;


namespace Global.UI
{
    // 背景本体
    public class Background : MonoBehaviour
    {
        /// <summary>
        /// The basement layer has its own BasementBG type, while the other six layers share
        /// GeneralBG.
        /// </summary>
        [SerializeField] private BasementBG basement;
        [SerializeField] private GeneralBG general;
        [SerializeField] private GeneralBG repair;
        [SerializeField] private GeneralBG bar;
        [SerializeField] private GeneralBG under;
        [SerializeField] private GeneralBG guild;
        [SerializeField] private GeneralBG fog;
        [SerializeField] private Camera backgroundCamera;
        [SerializeField] private Camera globalCamera;

        public BasementBG Basement {get {return basement;}}
        public GeneralBG General {get {return general;}}
        public GeneralBG Repair {get {return repair;}}
        public GeneralBG TacticsBar {get {return bar;}}
        public GeneralBG Fog {get {return fog;}}
        public GeneralBG Under {get {return under;}}
        public GeneralBG GuildTop {get {return guild;}}
        public Camera BackgroundCamera {get {return backgroundCamera;}}
        public Camera GlobalCamera {get {return globalCamera;}}
    }
}
