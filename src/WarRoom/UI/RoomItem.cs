/*
 * Fills a reusable room-list row. Indices inside RoomSortIds show a room, and any index past them
 * shows the room-create entry. UpdateItem binds the room and requests the owner's face.
 * UpdateImage, called again later, places the face once it is available and then stops through the
 * finished flag. OnJoin and OnCreate write the user's choice to shared state.
 */
namespace WarRoom.UI
{
	using Nordatro;
	using UnityEngine;

	public class RoomItem : MonoBehaviour, IReuseItem
	{
		#region 編集用フィールド

		[SerializeField]
		private RoomParts roomParts;

		[SerializeField]
		private GameObject roomCreate;

		[SerializeField]
		private UIScrollView scrollView;
		#endregion

		#region プライベートフィールド

		/// <summary>表示するデータ.</summary>
		private Model.Room room;

		private bool finished;
		#endregion

		public void UpdateItem(int count)
		{
			var roomCount = WarRoomManager.Data.RoomSortIds.Length;
			this.room = null;

			// With 4 sorted rooms, counts 0 to 3 show rooms and count 4 or higher shows the create
			// entry.
			if (count < roomCount)
			{
				var index = WarRoomManager.Data.RoomSortIds[count];
				this.room = WarRoomManager.Data.GetRoom(index);
				this.roomCreate.SetActive(false);
				this.roomParts.SetActive(true);

				this.roomParts.Setup(this.room);
				this.roomParts.SetScrollView(this.scrollView);

				this.roomParts.onClick = this.OnJoin;

				var weapon = room.owner_user.leader_user_weapon;
				WarRoomManager.Asset.LoadGirlFace(weapon);

				this.finished = false;
				// The first try runs without a tween, so a face that is already cached appears at
				// once.
				this.UpdateImage(false);
			}
			else
			{
				this.roomCreate.SetActive(true);
				this.roomParts.SetActive(false);
			}
		}

		public void UpdateImage(bool tween = true)
		{
			if (this.finished || this.room == null)
			{
				return;
			}

			var weapon = room.owner_user.leader_user_weapon;
			var texture = WarRoomManager.Asset.GetGirlFace(weapon);
			// SetFace returns true once a face is shown, and finished then stops further lookups
			// until the row is reused.
			this.finished = this.roomParts.SetFace(texture, tween);
		}

		public void OnJoin()
		{
			// Only the first join is recorded, while RoomId is still 0.
			if (WarRoomManager.State.RoomId == 0)
			{
				WarRoomManager.State.RoomId = this.room.id;
			}
		}

		public void OnCreate()
		{
			WarRoomManager.State.IsHost = true;
		}
	}
}
