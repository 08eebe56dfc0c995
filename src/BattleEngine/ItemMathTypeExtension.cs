/*
 * Gives each math type its combine step and its neutral start value, so that sums start at 0 and
 * products at 1. Any other type leaves the running value unchanged and starts at 0.
 */
namespace BattleEngine
{
    public static class ItemMathTypeExtension
    {
        public static float Compute(this Item.MathType type, float value1, float value2)
        {
            switch (type) {
            case Item.MathType.Addition:
                return value1 + value2;
            case Item.MathType.Multiply:
                return value1 * value2;
            default:
                return value1;
            }
        }

        public static float DefaultValue(this Item.MathType type)
        {
            switch (type) {
            case Item.MathType.Addition:
                return 0.0f;
            case Item.MathType.Multiply:
                return 1.0f;
            default:
                return 0.0f;
            }
        }
    }
}
