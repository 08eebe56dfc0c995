/*
 * A test asset that holds a maturity value, player entries and a table of hit-rate ranks with
 * their rates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTest
{
    // プレイヤー用デバッグデータ
    [Serializable()]
    public class BattlePlayerTestData : ScriptableObject
    {
        // 成熟度
        public int mature = 0;
        // プレイヤー情報
        public List<PlayerTestData> players = new List<PlayerTestData>();
        // ヒットレート情報
        public List<HitRate> hitRate = new List<HitRate>();
    }

    /// <summary>
    /// ヒットレート情報
    /// </summary>
    [Serializable]
    public class HitRate
    {
        /// <summary>
        /// Each entry pairs one rank value with one rate.
        /// </summary>
        public int rank = 0;
        public float rate = 0.0f;
    }
}
