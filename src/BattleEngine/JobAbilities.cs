/*
 * Holds a job's abilities in two serialized lists, one for weapon abilities and one for element
 * abilities, both created along with the object. Each add method forwards to Add on the matching
 * field, and the two properties return those fields for reading.
 */
using UnityEngine;

namespace BattleEngine
{
    /// <summary>
    /// 職業のアビリティを管理するクラス
    /// </summary>
    public class JobAbilities
    {
        #region Script Members

        /// <summary>
        /// 武器アビリティリスト
        /// </summary>
        [SerializeField]
        private WeaponAbilityList weaponList = new WeaponAbilityList();

        /// <summary>
        /// 属性アビリティリスト
        /// </summary>
        [SerializeField]
        private ElementAbilityList elementList = new ElementAbilityList();

        #endregion Script Members

        #region Property

        /// <summary>
        /// Get:武器アビリティリスト
        /// </summary>
        public WeaponAbilityList WeaponList
        {
            get { return weaponList; }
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
        /// 武器アビリティの追加
        /// </summary>
        public void AddWeaponAbility(WeaponAbility ability)
        {
            // Forwards to the weapon list, with no null or duplicate check in this method.
            this.weaponList.Add(ability);
        }

        /// <summary>
        /// 属性アビリティの追加
        /// </summary>
        public void AddElementAbility(ElementAbility ability)
        {
            // Element abilities go to their own list, kept apart from weapon abilities.
            this.elementList.Add(ability);
        }

        #endregion Public method
    }
}
