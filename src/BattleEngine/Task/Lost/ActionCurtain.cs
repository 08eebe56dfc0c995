/*
 * Closes the lost curtain over 0.5 s if it is open and waits for the callback, then shows the
 * cutscene curtain closed and hides the lost curtain before ending.
 */
using System.Collections;
using UnityEngine;
using BattleEngine.UI;

namespace BattleEngine.Task.Lost
{
    /// <summary>
    /// ロストのカーテンを閉じる
    /// </summary>
    public class ActionCurtain : LostActionTask
    {
        protected override void OnExecute()
        {
            StartCoroutine(CurtainClose());
        }
        private System.Collections.IEnumerator CurtainClose()
        {
            CanvasCurtain lostCurtain = BattleManager.UI.Root.Curtain;
				lostCurtain.SetActive(true);
            if (!lostCurtain.IsClosed)
            {
                bool isClose = true;
                lostCurtain.Close(0.5f, () => isClose = false);
                // The Close callback clears isClose, which ends this per-frame wait.
                while (isClose)
                    yield return null;
            }

            CanvasCurtain cutsceneCurtain = BattleManager.UI.Root.CutScene.Curtain;
            cutsceneCurtain.SetActive(true);
            cutsceneCurtain.Close();
				lostCurtain.SetActive(false);
            EndAction();
        }
    }
}
