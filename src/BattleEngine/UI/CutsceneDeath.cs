using UnityEngine;

namespace BattleEngine.UI
{
    /// <summary>
    /// カットシーン(Death)制御用プログラム
    /// </summary>
    public class CutsceneDeath : CutsceneBurnup
    {
    }
}
