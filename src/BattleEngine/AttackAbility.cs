/*
 * Stores attack-type multipliers and looks them up by type id, falling back to a neutral 1 when no
 * entry matches. Entries are appended in order and lookup returns the first match, so a later
 * entry with a duplicate id is never used.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class AttackAbility
    {
        public AttackAbility()
        {
        }
        public AttackAbility(int typeId, float positiveRate, float negativeRate)
        {
            this.TypeId = typeId;
            this.PositiveRate = positiveRate;
            this.NegativeRate = negativeRate;
        }
        public ObscuredInt TypeId { get; private set; }
        public ObscuredFloat PositiveRate { get; private set; }
        public ObscuredFloat NegativeRate { get; private set; }
    }

    public class AttackAbilityList
    {
        [UnityEngine.SerializeField]
        List<AttackAbility> list = new List<AttackAbility>();

        public void Add(AttackAbility ability)
        {
            this.list.Add(ability);
        }

        /// <summary>
        /// Returns the first matching entry's PositiveRate; for example, with no entry for id 3 the
        /// result is 1f, the neutral value for multiplication.
        /// </summary>
        public float AttackRate(int weaponTypeId)
        {
            AttackAbility attack = FindAttackTypeId(weaponTypeId);
            return null == attack ? 1f : (float)attack.PositiveRate;
        }
        
        public float DefenseRate(int weaponTypeId)
        {
            AttackAbility attack = FindAttackTypeId(weaponTypeId);
            return null == attack ? 1f : (float)attack.NegativeRate;
        }

        public AttackAbility FindAttackTypeId(int id)
        {
            return this.list.Find(ability => ability.TypeId == id);
        }
    }
}
