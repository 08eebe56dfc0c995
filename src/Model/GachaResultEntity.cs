/*
 * Serializable gacha data. A GachaGroup lists its single gachas, one sequential gacha and its
 * banners. GachaGroupList returns the groups, and GachaResult returns drawn weapons, the animation
 * and any bonuses.
 */
using System;

namespace Model
{
	/// <summary>
	/// A bonus granted with a draw, given by content type and id, with a quantity and item id and
	/// name.
	/// </summary>
	[Serializable]
	public class GachaBonus
	{
		public int content_id;
		public string content_type;
		public int quantity;
		public int item_id;
		public string item_name;
	}

	/// <summary>
	/// One draw option with price, draw count and discount, plus a plan_type as an int.
	/// </summary>
	[Serializable]
	public class Gacha
	{
		public int id;
		public string name;
		public string type;
		public int plan_type;
		public int price;
		public int draw_count;
		public int discount;
	}

	[Serializable]
	public class GachaGroup
	{
		public int id;
		public string type;
		public string name;
		public string currency_unit;
		public int user_point_amount;
		public int unit_price;
		/// <summary>
		/// image_switch_interval is a double used with gacha_banners; time and draw limits come as
		/// flags next to their values.
		/// </summary>
		public double image_switch_interval;
		public bool show_time_limit;
		public int time_left;
		public bool has_draw_limit;
		public bool personal_draw_limit;
		public int rest_count;
		public int leaflet_id;
		public Gacha[] single_gachas;
		/// <summary>
		/// One gacha stored in a single field, unlike the single_gachas array.
		/// </summary>
		public Gacha sequencial_gacha;
		public GachaBanner[] gacha_banners;
	}

	[Serializable]
	public class GachaGroupList : ApiResponse
	{
		public GachaGroup[] gacha_groups;
	}

	/// <summary>
	/// Draw response: the weapons obtained, the animation to play and any bonuses.
	/// </summary>
	[Serializable]
	public class GachaResult : ApiResponse
	{
		public UserWeapon[] user_weapons;
		public GachaAnimation gacha_animation;
		public GachaBonus[] gacha_bonuses;
	}
}
