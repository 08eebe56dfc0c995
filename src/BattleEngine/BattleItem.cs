/*
 * Holds the items gained in a battle and folds their current effects into one number per parameter
 * and math type. Items are started as they are added, then advanced by elapsed time and by waves
 * so that timed ones run out, and the whole object can be packed with MsgPack.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace BattleEngine
{
    public class BattleItem
    {
        public void AddItem(ItemData item)
        {
            item.EffectStart();
            items.Add(item);
        }

        public void TimeCount(float delta)
        {
            foreach (ItemData item in items) {
                item.TimeCountUp(delta);
            }
        }

        public void WaveCount(int count = 1)
        {
            foreach (ItemData item in items) {
                item.WaveCountUp(count);
            }
        }

        /// <summary>
        /// Starts from the neutral value of the math type and applies each matching effect of every
        /// item whose condition holds; an effect with ElementId 0 matches any element. For example,
        /// Multiply effects of 1.2 and 1.5 give 1.0 × 1.2 × 1.5 = 1.8.
        /// </summary>
        public float AggregateValue(Item.Parameter parameter, Item.MathType type, int elementId, Player player, Enemy enemy)
        {
            float value = type.DefaultValue();
            var activeItems = items.Where(item => item.Effectiveness(player, enemy));

            foreach (ItemData item in activeItems) {
                var effects = item.Effects.Where(effect => effect.Parameter == parameter && effect.MathType == type && (effect.ElementId == elementId || effect.ElementId == 0));
                foreach (ItemEffect effect in effects) {
                    value = effect.MathType.Compute(value, effect.ParameterValue);
                }
            }
            return value;
        }

        public byte[] ToMsgPac()
        {
            MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
            return packer.Pack(this);
        }

        private List<ItemData> items = new List<ItemData>();
    }
}
