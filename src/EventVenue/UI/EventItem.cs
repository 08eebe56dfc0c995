/*
 * Venue version of the rotating item display that cycles through the current event's item
 * quantities.
 */
namespace EventVenue.UI
{
    using EventQuestEngine.UI;
    using Model;

    /// <summary>
    /// イベントアイテム.
    /// </summary>
    public class EventItem : EventQuestEngine.UI.EventItem
    {
        protected override ItemQuantity[] Quantities()
        {
            return EventVenueManager.Data.EventData.event_item_quantities;
        }
    }
}
