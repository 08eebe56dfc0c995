/*
 * Holds the event data fetched for the venue screen until Clear empties it for the next event.
 */
namespace EventVenue
{
    using Model;

    /// <summary>
    /// イベント会場シーンの動的データ群.
    /// </summary>
    public class EventVenueData
    {
        public EventTop EventData { get; private set; }

        public void SetEventData(EventTop data)
        {
            EventData = data;
        }

        public void Clear()
        {
            EventData = null;
        }
    }
}
