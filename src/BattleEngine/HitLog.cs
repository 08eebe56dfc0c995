using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    /// <summary>
    /// これは基本的にプレイヤー攻撃の時だけ使うと思うが
    /// 敵のdata_typeが BATTLE_MODE_ID_BOSS_HEALING と BATTLE_MODE_ID_BOSS_HEALER は敵の回復となるので注意
    /// </summary>
    public class HitLog
    {
        /// <summary>
        /// 使用武器のID
        /// </summary>
        public ObscuredInt WeaponId { get; set; }

        /// <summary>
        /// 攻撃対象となった敵データのID
        /// </summary>
        public ObscuredInt EnemyId { get; set; }

        /// <summary>
        /// ブレイズならばtrue
        /// </summary>
        public ObscuredBool IsBlaze { get; set; }

        /// <summary>
        /// あたりの情報一覧
        /// </summary>
        private List<HitData> list = new List<HitData>();
        /// <summary>
        /// Index order follows the order of Add calls. An index outside 0..Count-1 throws.
        /// </summary>
        public HitData this[int i] { get { return list[i]; } }

        /// <summary>
        /// 攻撃回数
        /// </summary>
        public int Count { get { return list.Count; } }

        public class HitData
        {
            /// <summary>
            /// 外れた
            /// </summary>
            public ObscuredBool IsMiss { get; set; }

            public ObscuredBool IsBreak { get; set; }

            /// <summary>
            /// ガードされた
            /// </summary>
            public ObscuredBool IsGuard { get; set; }

            /// <summary>
            /// ジャストガードだった
            /// </summary>
            public ObscuredBool IsJust { get; set; }

            /// <summary>
            /// ダメージを与えて倒した
            /// </summary>
            public ObscuredBool Iskill { get; set; }

            /// <summary>
            /// ジャストキルだった
            /// </summary>
            public ObscuredBool IsOver { get; set; }

            /// <summary>
            /// ダメージ
            /// </summary>
            public ObscuredInt Damage { get; set; }

            /// <summary>
            /// "Break + (value)" で破壊
            /// </summary>
            public ObscuredInt Broken { get; set; }

            public ObscuredInt Sapphire { get; set; }

            /// <summary>
            /// 自己回復
            /// </summary>
            public ObscuredInt SelfHeal { get; set; }

            /// <summary>
            /// 全体回復
            /// </summary>
            public ObscuredInt AllHeal { get; set; }
        }

        /// <summary>
        /// 攻撃ヒットのログ追加
        /// </summary>
        public void Add(HitData hit)
        {
            list.Add(hit);
        }

        /// <summary>
        /// 外れた攻撃の回数
        /// </summary>
        public ObscuredInt MissCount { get { return list.Count(hit => hit.IsMiss); } }

        /// <summary>
        /// ガードされた攻撃の回数
        /// </summary>
        public ObscuredInt GuardCount { get { return list.Count(hit => hit.IsGuard); } }

        /// <summary>
        /// 敵から直接ダメージを受けた
        /// </summary>
        public ObscuredInt DirectCount { get { return list.Count(hit => !hit.IsGuard); } }

        /// <summary>
        /// 敵を倒したヒットならば取得
        /// 複数倒していた場合は複数回存在するが、とりあえず の取得なので中身は一つしか参照しない
        /// </summary>
        public HitData KillHit { get { return list.Find(hit => hit.Iskill); } }

        /// <summary>
        /// ブレイク・オーバー の情報
        /// </summary>
        public ObscuredInt ForceDamage { get; set; }
        public ObscuredBool ForceDeath { get; set; }

        /// <summary>
        /// その攻撃でブレイク・オーバーが発生したか？
        /// </summary>
        public ObscuredBool IsBreakDamage { get { return list.Any(hit => hit.IsBreak); } }
    }
}
