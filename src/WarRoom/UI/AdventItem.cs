/*
 * A reusable list entry that shows the event schedule at a given index of
 * WarRoomManager.Data.Advents, with its banner fetched by texture id.
 */
namespace WarRoom.UI
{
	using Nordatro;
	using UnityEngine;

	public class AdventItem : MonoBehaviour, IReuseItem
	{
		[SerializeField] AdventParts parts;


		public void UpdateItem(int count)
        {
			Setup(WarRoomManager.Data.Advents[count]);
		}

        public void Setup(Model.AdventSchedule schedule)
        {
			var id		= schedule.banner_texture_id;
			var banner	= WarRoomManager.Asset.AdventBanner(id);
			parts.Setup(schedule, banner);
        }
    }
}
