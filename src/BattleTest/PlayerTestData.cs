using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTest
{
    /// <summary>
    /// プレイヤー情報
    /// </summary>
    [Serializable()]
    public class PlayerTestData
    {
        /// <summary>
        /// The player's identifying number in the test data.
        /// </summary>
        public int id = 0;
        public string name;
        /// <summary>
        /// A numeric reference to the texture, not the texture itself.
        /// </summary>
        public int texture_id = 0;
        /// <summary>
        /// Marks whether this player entry is used.
        /// </summary>
        public bool isEnable = true;
        /// <summary>
        /// Editor scroll position, stored alongside the data.
        /// </summary>
        public Vector2 scroll = Vector2.zero;

        // ブレイズ
        public BlazeTestData blaze = new BlazeTestData();

        // ガード
        public GuardTestData guard = new GuardTestData();

        // ヒール
        public HealTestData heal = new HealTestData();

        // 兵科
        public JobTestData job = new JobTestData();

        // 武器
        public WeaponTestData weapon = new WeaponTestData();
    }

    /// <summary>
    /// 武器情報
    /// </summary>
    [Serializable()]
    public class WeaponTestData
    {
        // 武器 id （種類指定）
        public int id = 0;
        // 武器 weapon_id （固有ID）
        public int weapon_id = 0;
        // レア度
        public int rarity = 0;
        // 名前
        public string name;
        // 属性
        public int element_id = 0;
        // 武器種別ID
        public int weapon_type_id = 0;
        // 攻撃モーションID
        public int attack_motion_id = 0;
        // モーション速度
        public float motion_speed = 0;
        // 攻撃スキルタイプ
        public int attack_type_id = 0;
        // レベル
        public int level = 0;
        // 武器愛情ランク
        public int affection_level = 0;
        // 士気コスト
        public int brave_cost = 0;
        // HP
        public int hp = 0;
        // MAX HP
        public int max_hp = 0;
        // MP
        public int mp = 0;
        // MAX MP
        public int max_mp = 0;
        // LP
        public int lp = 0;
        // MAX LP
        public int max_lp = 0;
        // 攻撃力
        public int attack = 0;
        // 破壊力
        public int destruction = 0;
        // 防御力
        public int defense = 0;
        // 回復力
        public int recovery = 0;
        // ヒットレートランク
        public int hit_rate_rank = 0;
        // 回避ランク
        public int evade_rate_rank = 0;
        // 攻撃hits
        public string attack_hits;
        // coolTime
        public int wait = 0;
        // スキル
        public WeaponSkillsTestData skills = null;
    }

    /// <summary>
    /// 役職情報
    /// </summary>
    [Serializable()]
    public class JobTestData
    {
        //　レベル
        public int level = 0;
        // レベルMax
        public int maxLevel = 0;
        // 習熟アビリティ
        public JobAbilitiesTestData abilities = new JobAbilitiesTestData();
        // 習熟スキル
        public JobSkillsTestData skills = new JobSkillsTestData();
    }

    /// <summary>
    /// 兵科情報 アビリティ
    /// </summary>
    [Serializable()]
    public class JobAbilitiesTestData
    {
        // 武器属性
        public List<WeaponAbilityTestData> weapons = new List<WeaponAbilityTestData>();
        // 属性
        public List<ElementAbilityTestData> elements = new List<ElementAbilityTestData>();
    }

    /// <summary>
    /// 武器スキル
    /// </summary>
    [Serializable()]
    public class WeaponAbilityTestData
    {
        /// <summary>
        /// The weapon type this ability applies to.
        /// </summary>
        public int weapon_type_id = 0;
        /// <summary>
        /// Holds the positive and negative values as separate floats.
        /// </summary>
        public float positive_value = 0;
        public float negative_value = 0;
    }

    /// <summary>
    /// 属性スキル
    /// </summary>
    [Serializable()]
    public class ElementAbilityTestData
    {
        /// <summary>
        /// The element this ability applies to.
        /// </summary>
        public int element_id = 0;
        public float positive_value = 0;
        public float negative_value = 0;
    }

    /// <summary>
    /// パッシブスキル
    /// </summary>
    [Serializable()]
    public class PassiveSkillTestData
    {
        // 効果範囲
        public BattleEngine.Skill.Range range;
        // パラメータ
        public BattleEngine.Skill.Parameter parameter;
        // 加算方法
        public BattleEngine.Skill.MathType mathType;
        // 属性
        public int element_id = 0;
        // 効果値
        public float value = 0.0f;
    }
}
