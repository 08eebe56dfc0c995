using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace BattleEngine
{
    /// <summary>
    /// 1回のダメージの情報
    /// </summary>
    public class BattleDamage
    {
        public BattleDamage()
        {
        }
        
        /// <summary>
        /// ダメージ
        /// </summary>
        public int Damage => Mathf.CeilToInt(Total);

        /// <summary>
        /// 属性倍率の合計
        /// </summary>
        public float JobRate => JobElementRate * JobWeaponRate;

        /// <summary>
        /// 属性倍率の合計
        /// </summary>
        public float EnemyRate => EnemyElementRate * EnemyAttackRate;

        /// <summary>
        /// 求められた最終値
        /// </summary>
        public ObscuredFloat Total { get; set; }

        /// <summary>
        /// ブレイズならばtrue
        /// </summary>
        public ObscuredBool IsBlaze { get; set; }

        /// <summary>
        /// ガード中ならばtrue
        /// </summary>
        public ObscuredBool IsGuard { get; set; }

        /// <summary>
        /// ブレイクか？
        /// </summary>
        public ObscuredBool IsBreak { get; set; }

        /// <summary>
        /// ジョブ属性適正値
        /// </summary>
        public ObscuredFloat JobElementRate { get; set; }

        /// <summary>
        /// ジョブ武器の適性倍率
        /// </summary>
        public ObscuredFloat JobWeaponRate { get; set; }

        /// <summary>
        /// 敵属性倍率
        /// </summary>
        public ObscuredFloat EnemyElementRate { get; set; }
        
        /// <summary>
        /// 敵攻撃属性倍率
        /// </summary>
        public ObscuredFloat EnemyAttackRate { get; set; }
    }
}
