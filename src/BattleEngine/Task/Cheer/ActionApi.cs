/*
 * Fetches the players who are cheering and retries until at least one attacker is ready. OnExecute
 * creates an enumerator, and OnUpdate steps it once per frame. When the enumerator finishes, a
 * non-empty attacker list ends the action; an empty one starts another fetch after the configured
 * retry delay. If cheering is disabled, the fetch is dropped and Stop is sent.
 */
using System;
using System.Collections;
using UnityEngine;
using Model;

namespace BattleEngine.Task.Cheer
{

    /// <summary>
    /// チアリング - APIから応援者のデータ取得
    /// </summary>
    public class ActionApi : CheerActionTask
    {
        private IEnumerator enumerator = null;

        public ActionApi()
        {
        }

        protected override void OnExecute()
        {
            enumerator = CheeredUsers(0.0F);
        }

        protected override void OnUpdate()
        {
            // 中断や終了フラグをチェック
            if (!state.IsEnable)
            {
                // Clearing the enumerator abandons a pending request, because nothing steps it any
                // further.
                enumerator = null;
                this.SendEvent(CheerSendKey.Stop);
                return;
            }

            // 通信処理
            if (enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }

            // After a fetch ends with an empty attacker list, another fetch starts, so this action
            // ends only once the list has an entry.
            if (enumerator == null)
            {
                // 応援者キャラクターが揃ったのでイベントへ
                if (0 < state.CheerList.Attackers.Count)
                {
                    this.EndAction();
                    return;
                }
                // 応援者入力なしで再度API
                enumerator = CheeredUsers(BattleManager.Data.Basic.RetrySec.Cheer);
            }
        }

        // 応援者取得API
        private IEnumerator CheeredUsers(float waitTime)
        {
            if (0.0F < waitTime)
            {
                // Uses unscaled real time, so the retry delay still passes if Time.timeScale
                // changes.
                float time = Time.realtimeSinceStartup + waitTime;
                while (Time.realtimeSinceStartup < time)
                {
                    yield return null;
                }
            }

            // 応援プレイヤーの取得通信
            CheeredUser[] cheeredUsers = null;
            // Test mode skips the network and adds one generated player whose friend ID is from 1
            // to 9.
            if (BattleManager.IsTestCheer)
            {
                // テスト
                CheerPlayer player = new CheerPlayer(
                    UnityEngine.Random.Range(1, 10), // フレンドID
                    "デバッグユーザ",
                    105102,
                    1,
                    2,
                    300,
                    false,
                    new JobAbilities());
                state.CheerList.AddPlayer(player);
            }
            else
            {
                // 本API
                bool isApi = true;
                int session = BattleManager.Data.Basic.SessionId;
                ApiCall.GetCheeredUsers(session, (data) =>
                {
                    cheeredUsers = data.cheered_users;
                    isApi = false;
                });
                // The callback clears isApi, and this loop yields one frame at a time until that
                // happens.
                while (isApi)
                {
                    yield return null;
                }
                if (cheeredUsers != null)
                {
                    foreach (var cheeredUser in cheeredUsers)
                    {
                        state.CheerList.AddPlayer(cheeredUser);
                    }
                }
            }
            // Runs after either branch, so the attacker list includes any players just added.
            state.CheerList.UpdateAttackers();
        }
    }
}
