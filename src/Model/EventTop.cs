/*
 * Serializable ApiResponse subclass for an event's top screen. It carries image names, frame type,
 * leaflet and BGM ids, the next reward and item quantity, plus arrays of scores, item quantities,
 * banners and menus.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class EventTop : ApiResponse
	{
		public int asset_id;

		public string background_image_name;

		public string title_image_name;

		public string frame_type;

		public int leaflet_id;

		public string leaflet_image_name;

		public string leaflet_title;

		public int bgm_id;

		public EventReward next_reward;

		public ItemQuantity next_item_quantity;

		public EventScore[] event_scores;

		public ItemQuantity[] event_item_quantities;

		public EventBanner[] event_banners;

		public EventMenu[] event_menus;
	}
}
