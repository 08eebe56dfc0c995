/*
 * One effect: which parameter it changes, whether it adds or multiplies, by how much, and for
 * which weapon element. BattleItem treats an ElementId of 0 as matching every element.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
	// 効果
	public class ItemEffect
	{
		public ItemEffect() {}

		public ItemEffect(Item.MathType mathType, Item.Parameter parameter, ObscuredFloat parameterValue, ObscuredInt elementId)
		{
			MathType = mathType;
			Parameter = parameter;
			ParameterValue = parameterValue;
			ElementId = elementId;
		}

		public Item.MathType MathType { get; private set; }                 // 数値の計算式
		public Item.Parameter Parameter { get; private set; }               // 影響を与えるパラメータ
		public ObscuredFloat ParameterValue { get; private set; }           // 規定値
		public ObscuredInt ElementId { get; private set; }                  // 対象の武器属性
	}
}
