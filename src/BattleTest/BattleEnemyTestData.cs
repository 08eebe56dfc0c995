/*
 * Serializable test data for a battle's enemy side. A ScriptableObject holds a forced sapphire
 * drop rate, an area divergence with its conditions, and two lists of waves, normal and secret.
 * Each wave lists enemies with stats, display settings and reward settings, and each enemy carries
 * lists of attack and element abilities. All nested types are plain serializable classes, and
 * every list is created in its field initializer, so code can iterate the lists of a newly
 * constructed object without null checks. Hit counts and break times are stored as bracketed text,
 * such as "[1]" and "[2]", rather than as numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTest
{
    // エネミーのデバッグデータ
    [Serializable()]
    public class BattleEnemyTestData : ScriptableObject
    {
        /// サファイア強制ドロップ確率
        public float sapphireRate = 0;
        /// エリア分岐
        public DivergenceTestData divergence;
        /// ウェーブデータ
        public List<EnemyWaveTestData> normalWaves = new List<EnemyWaveTestData>();
        /// <summary>
        /// Uses the same element type as normalWaves, so one wave layout serves both lists.
        /// </summary>
        public List<EnemyWaveTestData> secretWaves = new List<EnemyWaveTestData>();
    }

    /// <summary>
    /// エリア分岐条件
    /// </summary>
    [Serializable()]
    public class DivergenceConditionTestData
    {
        /// 分岐条件の種類
        public BattleEngine.DivergenceType type;
        /// パラメータ1
        public int param1 = 0;
        /// パラメータ2
        public int param2 = 0;
    }

    /// <summary>
    /// エリア分岐
    /// </summary>
    [Serializable()]
    public class DivergenceTestData
    {
        /// 分岐先エリア
        public int sequence = 0;
        /// 分岐条件一覧
        public List<DivergenceConditionTestData> conditions = new List<DivergenceConditionTestData>();
    }

    /// <summary>
    /// ウェーブ情報
    /// </summary>
    [Serializable()]
    public class EnemyWaveTestData
    {
        /// ウェーブ番号
        public int sequence = 0;
        /// 制限時間
        public int limitTime = 0;
        /// 出現判定
        public bool isEnable = true;
        /// 同時出現数
        public int showMaximum = 1;
        /// 背景音楽
        public int bgmId = 2004;
        /// 背景画像
        public int bgiId = 1200;
        /// エネミー情報
        public List<EnemyTestData> enemies = new List<EnemyTestData>();

        /// <summary>
        /// The only constructor, with no parameters; field initializers still run, so a new wave
        /// has isEnable true, showMaximum 1, limitTime 0 and an empty, non-null enemies list.
        /// </summary>
        public EnemyWaveTestData()
        {
        }
    }

    /// <summary>
    /// エネミー情報
    /// </summary>
    [Serializable()]
    public class EnemyTestData
    {
        /// コンストラクタ
        public EnemyTestData()
        {
        }

        /// ID
        public int id = 0;
        /// HP
        public int hp = 3000;
        /// ダメージ
        public int attack = 120;
        /// Hit数
        public string attack_hits = "[1]";
        /// 命中率補正
        public int hit_rate_rank = 5;
        /// 回避率補正
        public int evade_rate_rank = 5;
        /// ガード
        public int guardPoint = 60;
        /// ブレイクゲージ
        public int breakPoint = 100;
        /// ゲージ回復タイマー時間
        public float autoRecoverTime = 0.25f;
        /// ブレイク時ゲージ回復方法  0:回復しない 以上:時間回復  以下:割合回復
        public float breakRecoverTIme = 0.01f;
        /// 何回目のブレイクゲージか
        public string breakTimes = "[2]";
        /// 攻撃アニメ間隔
        public float cycle = 2.0f;
        /// ボス設定
        public bool boss = false;
        /// 名前
        public string name = "きのこ";
        /// エレメント
        public int element_id = 1;
        /// 画像id
        public int image_id = 10200;
        /// ルビー出現率
        public int rubyRate = 1;
        /// 攻撃演出（エフェクト）
        public int attackEffectId = 3;
        /// 判定フラグ
        public bool isEnable = true;
        /// 位置情報
        public Vector3 position = new Vector3(0, 50f, 0);
        /// サイズ
        public float scale = 1.0f;
        /// アビリティ
        public EnemyAbilitiesTestData abilities = new EnemyAbilitiesTestData();
    }

    /// <summary>
    /// エネミーアビリティ
    /// </summary>
    [Serializable()]
    public class EnemyAbilitiesTestData
    {
        /// 攻撃スキル
        public List<AttackAbilityTestData> attacks = new List<AttackAbilityTestData>();
        /// 属性スキル
        public List<ElementAbilityTestData> elements = new List<ElementAbilityTestData>();
    }

    /// <summary>
    /// 攻撃スキル
    /// </summary>
    [Serializable()]
    public class AttackAbilityTestData
    {
        /// 攻撃スキルタイプ
        public int attack_type_id = 0;
        /// 乗算値
        public float positive_value = 0.0f;
        /// 加算値
        public float negative_value = 0.0f;
    }
}
