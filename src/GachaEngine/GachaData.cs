/*
 * Holds the price, draw count and discount of one draw type within a gacha group, plus a map from
 * plan type to the gacha id used for that plan.
 */
using System;
using System.Collections.Generic;

namespace GachaEngine
{
	public class GachaData
    {
        private Dictionary<GachaPlanType, int> plans = new Dictionary<GachaPlanType, int>();

        public GachaDrawType Type { get; private set; }
        public int Price { get; private set; }
        public int DrawCount { get; private set; }
        public int Discount { get; private set; }
        
        public GachaData(GachaDrawType type, int price, int drawCount, int discount)
        {
            Type = type;
            Price = price;
            DrawCount = drawCount;
            Discount = discount;
        }

        public void AddPlan(GachaPlanType type, int gachaId)
        {
            // Assigning through the indexer replaces any id already set for the same plan instead
            // of throwing.
            plans[type] = gachaId;
        }

        public int GetGachaId(GachaPlanType type)
        {
            // A plan with no entry returns 0, which TryGetValue also writes on a miss.
            int gachaId = 0;
            plans.TryGetValue(type, out gachaId);
            return gachaId;
        }

		
	}
}
