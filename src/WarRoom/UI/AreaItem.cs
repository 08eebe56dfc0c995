/*
 * A reusable scroll-list entry for one user area. It fills AreaParts from
 * WarRoomManager.Data.UserAreas, refreshes the countdown every frame, and turns a tap into an area
 * choice or an unlock request in WarRoomManager.State.
 */
namespace WarRoom.UI
{
	using Nordatro;
	using Sound = Nordatro.Sound;
	using UnityEngine;

	public class AreaItem : MonoBehaviour, IReuseItem
	{
		[SerializeField] AreaParts parts;
		[SerializeField] UIScrollView scrollView;
		[SerializeField] CanvasGroup canvasGroup;

		public int AreaId { get; private set; }
		public Vector3 CenterPosition
		{
			get { return parts.transform.position; }
		}

		public void UpdateItem(int count)
		{
			Setup(WarRoomManager.Data.UserAreas[count]);
		}

		public void Setup(Model.UserArea userArea)
		{
			AreaId = userArea.area_id;
			int id = userArea.area.texture_id;
			Texture2D texture = WarRoomManager.Asset.AreaBanner(id);
			parts.SetImage(texture);

			parts.Setup(userArea);
			parts.UpdateCounter(WarRoomManager.Data.LoadDeltaTime);
			parts.SetScrollView(scrollView);
			parts.onClick = OnClickAction;
		}

		/// <summary>
		/// Hides the entry by alpha only; the object stays active and keeps updating.
		/// </summary>
		public void HideEnable(bool value)
		{
			canvasGroup.alpha = value ? 0 : 1;
		}


		void Update()
		{
			parts.UpdateCounter(WarRoomManager.Data.LoadDeltaTime);
		}


		public void OnClickAction()
        {
			// Ignores taps while an area is already selected, that is, while State.AreaId is
			// positive.
			if(0 < WarRoomManager.State.AreaId || 0 < WarRoomManager.State.AreaId) return;

			if(parts.isLock)
			{
				// A locked area can be unlocked with medals only if it has a medal price and its
				// count limit is not used up. Otherwise only a sound plays.
				if(!parts.isLimit && parts.isMedal)
				{
					WarRoomManager.State.UnlockId = AreaId;
					SoundController.PlaySE(Sound.SE.TapNext);
				}
				else
				{
					SoundController.PlaySE(Sound.SE.KeyOpen);
				}
            }

			else
			{
				WarRoomManager.State.AreaId = AreaId;
				HideEnable(true);
				SoundController.PlaySE(Sound.SE.TapNext);
			}
        }
    }
}
