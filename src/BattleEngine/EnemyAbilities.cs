/*
 * Holds an enemy's abilities in two serialized lists, one of attack abilities and one of element
 * abilities, each created along with the object. Each add method forwards to Add on the matching
 * field, and the property of the same kind returns that field for reading.
 */
using UnityEngine;

namespace BattleEngine
{
    /// <summary>
    /// 敵アビリティ一覧クラス
    /// </summary>
    public class EnemyAbilities
    {
        #region Script Members

        /// <summary>
        /// 攻撃アビリティ
        /// </summary>
        [SerializeField]
        private AttackAbilityList attackList = new AttackAbilityList();

        /// <summary>
        /// 属性アビリティ
        /// </summary>
        [SerializeField]
        private ElementAbilityList elementList = new ElementAbilityList();

        #endregion Script Members

        #region Property

        /// <summary>
        /// Get:攻撃アビリティリスト
        /// </summary>
        public AttackAbilityList AttackList
        {
            get { return attackList; }
        }

        /// <summary>
        /// Get:属性アビリティリスト
        /// </summary>
        public ElementAbilityList ElementList
        {
            get { return elementList; }
        }

        #endregion Property

        #region Public method

        /// <summary>
        /// 攻撃アビリティ追加
        /// </summary>
        public void AddAttackAbility(AttackAbility ability)
        {
            // Passes the ability straight to the list, with no null or duplicate check in this
            // method.
            attackList.Add(ability);
        }

        /// <summary>
        /// 属性アビリティ追加
        /// </summary>
        public void AddElementAbility(ElementAbility ability)
        {
            elementList.Add(ability);
        }

        #endregion Public method
    }
}
