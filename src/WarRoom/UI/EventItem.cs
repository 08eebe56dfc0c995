/*
 * Supplies the shared event item UI with the item quantities held in WarRoomManager.Data.
 */
namespace WarRoom.UI
{
	/// <summary>
	/// イベントItem.
	/// </summary>
	public class EventItem : EventQuestEngine.UI.EventItem
	{
		protected override Model.ItemQuantity[] Quantities()
		{
			return WarRoomManager.Data.Items;
		}
	}
}
