using Nordatro;

namespace Nordatro
{
	public enum ElementType
	{
		None = 0, //無
		Fire = 1, //火
		/// <summary>
		/// These count on from Fire, so Water is 2 and Physics 6.
		/// </summary>
		Water, //水
		Wind, //風
		Light, //光
		Dark, //闇
		Physics, //物理
	}
}
