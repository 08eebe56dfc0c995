/*
 * Keeps element multipliers keyed by element id, with a positive and a negative rate for each.
 * Lookups scan the list in insertion order and take the first hit, so duplicates after it are
 * ignored. Both rate queries return 1f when the id is missing.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class ElementAbility
    {
        public ElementAbility()
        {
        }
        public ElementAbility(int elementId, float positiveRate, float negativeRate)
        {
            this.ElementId = elementId;
            this.PositiveRate = positiveRate;
            this.NegativeRate = negativeRate;
        }
        public ObscuredInt ElementId { get; private set; }
        public ObscuredFloat PositiveRate { get; private set; }
        public ObscuredFloat NegativeRate { get; private set; }
    }

    public class ElementAbilityList
    {
        [UnityEngine.SerializeField]
        List<ElementAbility> list = new List<ElementAbility>();

        public void Add(ElementAbility ability)
        {
            list.Add(ability);
        }

        public float AttackRate(int elementId)
        {
            ElementAbility ability = FindElementId(elementId);
            return null == ability ? 1f : (float)ability.PositiveRate;
        }
        
        /// <summary>
        /// Uses NegativeRate of the first entry with this id; for example, an entry (2, 1.5f, 0.8f)
        /// gives 0.8f for id 2, and an id that was never added gives 1f.
        /// </summary>
        public float DefenseRate(int elementId)
        {
            ElementAbility ability = FindElementId(elementId);
            return null == ability ? 1f : (float)ability.NegativeRate;
        }

        public ElementAbility FindElementId(int id)
        {
            return this.list.Find(item => item.ElementId == id);
        }
    }
}
