/*
 * Loads what a cheer needs before it plays: an effect for each attacker, the front attacker's
 * cheer asset and a help voice, and then the help entry setup. Setup drains each load inside one
 * enumerator, and OnUpdate steps that enumerator once per frame until it is exhausted. The action
 * then ends.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Nordatro;

namespace BattleEngine.Task.Cheer
{
    /// <summary>
    /// チアリング - セットアップ
    /// </summary>
    public class ActionSetup : CheerActionTask
    {
        private IEnumerator setup = null;

        public ActionSetup()
        {
        }

        protected override void OnExecute()
        {
            setup = Setup();
        }

        protected override void OnUpdate()
        {
            // Each MoveNext runs Setup up to its next yield; false means all loads are done.
            if (setup != null && !setup.MoveNext())
            {
                setup = null;
            }

            if (setup == null)
            {
                EndAction();
            }
        }

        // セットアップ
        private IEnumerator Setup()
        {
            BattleAsset asset = BattleManager.Asset;

            // 応援プレイヤーのエフェクト読み込み
            foreach(var attacker in state.CheerList.Attackers)
            {
                // The loads run one after another, and each finishes before the next one starts.
                IEnumerator load = asset.LoadEffect(attacker.Type.EffectId());
                while (load.MoveNext())
                {
                    yield return null;
                }
            }

            // 先頭アタッカーのアセット読み込み
            CheerPlayer frontAttacker = state.CheerList.Attackers[0];
            {
                // Attackers[0] throws on an empty list, so this task depends on attackers having
                // been gathered first.
                IEnumerator load = asset.LoadCheerAsset(frontAttacker.WeaponId, frontAttacker.IsBreak);
                while (load.MoveNext())
                {
                    yield return null;
                }
            }

            // 先頭アタッカーのヘルプボイス
            const int VoiceID = 16;
            {
                IEnumerator load = Nordatro.AudioManager.LoadWeaponVoice(frontAttacker.WeaponId, new int[] { VoiceID });
                while (load.MoveNext())
                {
                    yield return null;
                }
            }

            // セットアップ
            int size = state.CheerList.Attackers.Count;
            BattleManager.UI.Root.Battle.Help.Entry.Setup(frontAttacker, size);
        }
    }
}
