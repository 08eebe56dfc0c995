using Nordatro;
using Sound = Nordatro.Sound;

namespace BattleEngine
{
	/// <summary>
	/// 属性ごとの演出 (the hit effect of a friend's or cheering player's attack, and the element's
	/// hit sounds).
	/// </summary>
	public static class ElementTypeExtension
	{
		/// <summary>
		/// The battle effect of the element's hit. The attack effects take 1 to 7, so the elements
		/// follow from 8 (Fire) to 12 (Dark), and Physics takes 14; no element gives 0, the plain hit.
		/// </summary>
		public static int EffectId(this ElementType type)
		{
			switch (type)
			{
				case ElementType.Fire: return 8;
				case ElementType.Water: return 9;
				case ElementType.Wind: return 10;
				case ElementType.Light: return 11;
				case ElementType.Dark: return 12;
				case ElementType.Physics: return 14;
				default: return 0;
			}
		}

		/// <summary>
		/// The element's hit sounds as [normal, strong element, blaze]; an element without its own
		/// sounds gives null.
		/// </summary>
		public static Sound.SE[] EffectSE(this ElementType type)
		{
			switch (type)
			{
				case ElementType.Fire: return new Sound.SE[] { Sound.SE.Fire1, Sound.SE.Fire2, Sound.SE.Fire3 };
				case ElementType.Water: return new Sound.SE[] { Sound.SE.Water1, Sound.SE.Water2, Sound.SE.Water3 };
				case ElementType.Wind: return new Sound.SE[] { Sound.SE.Wind1, Sound.SE.Wind2, Sound.SE.Wind3 };
				case ElementType.Light: return new Sound.SE[] { Sound.SE.Light1, Sound.SE.Light2, Sound.SE.Light3 };
				case ElementType.Dark: return new Sound.SE[] { Sound.SE.Dark1, Sound.SE.Dark2, Sound.SE.Dark3 };
				default: return null;
			}
		}
	}
}
