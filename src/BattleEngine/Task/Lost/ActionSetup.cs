/*
 * Loads the lost-weapon assets for the player at LostIndex, stepping the loader once per frame,
 * then sets up the cutscene with that weapon id and ends.
 */
using System.Collections;
using UnityEngine;
using BattleEngine.UI;

namespace BattleEngine.Task.Lost
{
    /// <summary>
    /// 武器ロストエフェクトのセットアップ
    /// </summary>
    public class ActionSetup : LostActionTask
    {
        protected override void OnExecute()
        {
            StartCoroutine(Setup());
        }
        private IEnumerator Setup()
        {
            // LostIndex must already point at a lost player, as set by ActionInit or ActionFinish.
            ResultPlayer result = BattleManager.Data.Result.Players[state.LostIndex];
            int weaponId = (int)result.Battle.Data.Weapon.Data.WeaponId;
            var load = BattleManager.Asset.LoadWeaponLostAsset(weaponId);
            while (load.MoveNext()) yield return null;

            CutScene cutscene = BattleManager.UI.Root.CutScene;
            cutscene.WeaponLost.Setup(weaponId);
            EndAction();
        }
    }
}
