/*
 * Gathers every cutscene and overlay used in battle behind one component so callers reach each one
 * through a read-only property. The references are set in the inspector, and each property returns
 * its field as is. SetActive toggles only this object.
 */
using UnityEngine;

namespace BattleEngine.UI
{
    /// <summary>
    /// カットシーン
    /// </summary>
    public class CutScene : MonoBehaviour
    {
        /// <summary>
        /// The curtain and the four overlays below it are kept apart from the cutscene group that
        /// follows.
        /// </summary>
        [SerializeField] CanvasCurtain curtain;

        [SerializeField] BlazeDriveCutin blazeDrive;
        [SerializeField] WeaponLost weaponLost;
        [SerializeField] WeaponNew weaponNew;
        [SerializeField] ResultLose resultLose;

        /// <summary>
        /// Each of these types has its own SetActive, and most also have IsPlaying or a coroutine
        /// that callers wait on.
        /// </summary>
        [SerializeField] CutsceneBrave cutsceneBrave;
        [SerializeField] CutsceneWave cutsceneWave;
        [SerializeField] CutsceneReady cutsceneReady;
        [SerializeField] CutsceneBlaze cutsceneBlaze;
        [SerializeField] CutsceneFinish cutsceneFinish;
        [SerializeField] CutsceneBlazingFinish cutsceneBlazingFinish;
        [SerializeField] CutsceneTimeup cutsceneTimeup;
        [SerializeField] CutsceneBombed cutsceneBombed;
        [SerializeField] CutsceneBurnup cutsceneBurnup;
        /// <summary>
        /// CutsceneDeath derives from CutsceneBurnup, so the Death cutscene has the same setup,
        /// voice, alert and ShowBurnup sequence as Burnup.
        /// </summary>
        [SerializeField] CutsceneDeath cutsceneDeath;

        public CanvasCurtain Curtain { get { return curtain; } }
        public BlazeDriveCutin BlazeDrive { get { return blazeDrive; } }
        public WeaponLost WeaponLost { get { return weaponLost; } }
        public WeaponNew WeaponNew { get { return weaponNew; } }
        public ResultLose ResultLose { get { return resultLose; } }
        public CutsceneBrave BattleBrave { get { return cutsceneBrave; } }
        public CutsceneWave BattleWave { get { return cutsceneWave; } }
        public CutsceneReady BattleReady { get { return cutsceneReady; } }
        public CutsceneBlaze BattleBlaze { get { return cutsceneBlaze; } }
        public CutsceneFinish BattleFinish { get { return cutsceneFinish; } }
        public CutsceneBlazingFinish BattleBlazingFinish { get { return cutsceneBlazingFinish; } }
        public CutsceneTimeup Timeup { get { return cutsceneTimeup; } }
        public CutsceneBombed Bombed { get { return cutsceneBombed; } }
        public CutsceneBurnup Burnup { get { return cutsceneBurnup; } }

        /// <summary>
        /// Typed as CutsceneDeath, but every member it offers comes from CutsceneBurnup.
        /// </summary>
        public CutsceneDeath Death { get { return cutsceneDeath; } }


        /// <summary>
        /// Switching this container does not call SetActive on the cutscene components it
        /// references.
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
    }
}
