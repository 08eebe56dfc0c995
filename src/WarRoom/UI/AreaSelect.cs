/*
 * Shows a single area card that cannot be scrolled or tapped, with its countdown refreshed every
 * frame. Subclasses can override the setup and update.
 */
namespace WarRoom.UI
{
	using UnityEngine;

	public class AreaSelect : MonoBehaviour
	{
		[SerializeField] protected AreaParts parts;

		public virtual void Setup(Model.UserArea userArea)
		{
			int id = userArea.area.texture_id;
			Texture2D texture = WarRoomManager.Asset.AreaBanner(id);
			parts.SetImage(texture);

			parts.Setup(userArea);
			parts.UpdateCounter(WarRoomManager.Data.LoadDeltaTime);
			// Passing null turns off drag scrolling, and clearing onClick makes taps do nothing.
			parts.SetScrollView(null);
			parts.onClick = null;
		}

		protected virtual void Update()
		{
			parts.UpdateCounter(WarRoomManager.Data.LoadDeltaTime);
		}
	}
}
