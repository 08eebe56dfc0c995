/*
 * A scene singleton that gives static access to the material screen's state machine, data, assets,
 * scene flags and UI. Every static accessor goes through Instance, so the singleton must exist
 * before any of them is used. It also tracks at most one character voice player.
 */
using UnityEngine;

using Nordatro;

namespace Materia
{
    public class MateriaManager : SingletonMonoBehaviour<MateriaManager>
    {
        /// <summary>
        /// Static, so the value is held outside any one manager instance.
        /// </summary>
        public static SceneSendKey BackKey = SceneSendKey.FormationMenu;

        [SerializeField]
        private MateriaFSM fsm;
        public static MateriaFSM State { get { return Instance.fsm; } }

        /// <summary>
        /// Data and assets are created in code along with the manager. The FSM, scene and UI are
        /// assigned in the inspector.
        /// </summary>
        private MateriaData data = new MateriaData();
        public static MateriaData Data { get { return Instance.data; } }

        private MateriaAsset asset = new MateriaAsset();
        public static MateriaAsset Asset { get { return Instance.asset; } }

        [SerializeField]
        private MateriaScene scene;
        public static MateriaScene Scene { get { return Instance.scene; } }

        [SerializeField]
        private UI.UICanvas uiCanvas;
        public static UI.UICanvas UI { get { return Instance.uiCanvas; } }

        [SerializeField]
        private UI.UIFront uiFront;
        public static UI.UIFront Front { get { return Instance.uiFront; } }

        private ISoundPlayer characterVoice;

        public static void PlayVoice(int assetId, int voiceId)
        {
            // Stops the current voice before starting a new one, so only one player is tracked.
            // The callback clears the reference when the player invokes it.
            StopVoice(0f);
            Instance.characterVoice = SoundController.PlaySystemVoice(
                assetId,
                voiceId,
                true,
                _ => Instance.characterVoice = null
            );
        }

        public static void StopVoice(float fade = 0.5f)
        {
            // Stops only a voice that is still playing. Otherwise the stored reference is left
            // unchanged.
            if (Instance.characterVoice != null && Instance.characterVoice.IsPlaying)
            {
                Instance.characterVoice.Stop();
                Instance.characterVoice = null;
            }
        }
    }
}
