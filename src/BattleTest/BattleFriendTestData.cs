using System;
using System.Collections.Generic;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace BattleTest
{
    /// <summary>
    /// フレンドのデバッグデータ（データテーブル）
    /// </summary>
    [Serializable()]
    public class BattleFriendTestData : ScriptableObject
    {
        public Vector2 editorScroll = Vector2.zero;
        public int editorFriendSize = -1;
        // フレンド個体情報
        public List<FriendTestData> friends = new List<FriendTestData>();

        //! 読み込み
        public static BattleFriendTestData LoadData()
        {
            return Resources.Load<BattleFriendTestData>("BattleFriendTestData");
        }
    }

    /// <summary>
    /// フレンドのデバッグデータ
    /// </summary>
    [Serializable()]
    public class FriendTestData
    {
        // プレイヤー情報
        public int playerId = 0;
        public string playerName;
        public string titleName;
        // パートナー情報
        public int partnerId = 0;
        public int weaponId = 0;
        public int effectId = 0;
        // カルマ（現在は考慮しない）
        public int karma = 0;

        public Vector2 editorScroll = Vector2.zero;
        public int editorTurnSize = -1;
        // 本戦でのダメージ管理リスト
        public List<TurnDamage> turns = new List<TurnDamage>();
    }

    /// <summary>
    /// 強襲ターン対するダメージ管理
    /// </summary>
    [Serializable()]
    public class TurnDamage
    {
        public int editorDamageSize = -1;
        // チームの強襲に対応するエネミーへのあたり
        public List<EnemyDamage> damages = new List<EnemyDamage>();
    }

    /// <summary>
    /// エネミー対ダメージ
    /// </summary>
    [Serializable()]
    public class EnemyDamage
    {
        // 対象のWaveEnemyId
        public int waveEnemyId = 0;
        // ダメージ
        public int totalDamage = 0;
    }
}
