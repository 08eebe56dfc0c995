/*
 * One row of the area list. It fills its banner and text from the area at its scroll index. When
 * pressed, it lifts itself into the selection container and asks the state machine to move to that
 * area.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace AreaBattle.UI
{
	public class AreaMoveParts : MonoBehaviour, IReuseItem
	{
		[SerializeField]
		private UIDragScrollView dragView;
		[SerializeField]
		private RawImage banner;
		[SerializeField]
		private Text description;
		[SerializeField]
		private GameObject newIcon;

		private int areaId;

		public UIDragScrollView DragView
		{
			get
			{
				return this.dragView;
			}
		}

		/// <summary>
		/// count is the index into the area data given by the reuse scroll; the area id is kept for
		/// OnAreaMove.
		/// </summary>
		public void UpdateItem(int count)
		{
			Model.Area area = AreaBattleManager.Data.Areas[count];
			this.areaId = area.id;

			this.banner.enabled = true;
			this.banner.texture = AreaBattleManager.Asset.AreaBanner(this.areaId);
			this.banner.SetNativeSize();

			this.description.text = area.description;
			this.newIcon.SetActive(false);
		}

		public void OnAreaMove()
		{
			RectTransform rect = this.transform as RectTransform;
			// SelectAreaId is set before the event is sent, so the state that reacts to AreaMove
			// can read it.
			AreaBattleManager.UI.AreaMove.SetSelectArea(rect);
			AreaBattleManager.UI.SetReceiver(true);
			AreaBattleManager.Data.SelectAreaId = this.areaId;
			AreaBattleManager.FSM.SendEvent(Task.EventKey.AreaMove);
		}
	}
}
