/*
 * Shows the weapon-lost cutscene and ends the action once it stops playing, checking once per
 * frame.
 */
using System.Collections;
using UnityEngine;
using BattleEngine.UI;

namespace BattleEngine.Task.Lost
{
    /// <summary>
    /// 武器ロストエフェクトの演出
    /// </summary>
    public class ActionEffect : LostActionTask
    {
        protected override void OnExecute()
        {
            StartCoroutine(Effect());
        }
        private IEnumerator Effect()
        {
            WeaponLost lost = BattleManager.UI.Root.CutScene.WeaponLost;
            lost.SetActive(true);
            while (lost.IsPlaying)
                yield return null;

            EndAction();
        }
    }
}
