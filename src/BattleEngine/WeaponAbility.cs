/*
 * Holds weapon-type multipliers and returns the one for a given type id. The first entry added for
 * an id wins, and ids with no entry yield 1f from both rate queries.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class WeaponAbility
    {
        public WeaponAbility()
        {
        }
        public WeaponAbility(int typeId, float positiveRate, float negativeRate)
        {
            this.TypeId = typeId;
            this.PositiveRate = positiveRate;
            this.NegativeRate = negativeRate;
        }
        public ObscuredInt TypeId { get; private set; }
        public ObscuredFloat PositiveRate { get; private set; }
        public ObscuredFloat NegativeRate { get; private set; }
    }

    public class WeaponAbilityList
    {
        [UnityEngine.SerializeField]
        List<WeaponAbility> list = new List<WeaponAbility>();

        public void Add(WeaponAbility ability)
        {
            this.list.Add(ability);
        }

        /// <summary>
        /// PositiveRate of the first entry with this type id; for example, an entry (4, 1.2f, 0.9f)
        /// gives 1.2f for id 4, and an unknown id gives 1f.
        /// </summary>
        public float AttackRate(int weaponTypeId)
        {
            WeaponAbility ability = FindWeaponTypeId(weaponTypeId);
            return null == ability ? 1f : (float)ability.PositiveRate;
        }

        public float DefenseRate(int weaponTypeId)
        {
            WeaponAbility ability = FindWeaponTypeId(weaponTypeId);
            return null == ability ? 1f : (float)ability.NegativeRate;
        }

        public WeaponAbility FindWeaponTypeId(int id)
        {
            return this.list.Find(ability => ability.TypeId == id);
        }
    }
}
