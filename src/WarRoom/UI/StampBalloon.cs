/*
 * Shows a stamp in an animated balloon. Setup activates the balloon. For a new ID it hides the old
 * image, jumps the animator to the end of Hide and requests the texture. UpdateStamp, polled
 * later, assigns the texture once it is loaded and sets IsShow. OnDisable resets the ID, so Setup
 * after reactivation reloads even the same stamp.
 */
namespace WarRoom.UI
{
	using UnityEngine;

	/// <summary>
	/// スタンプを吹き出し風に表示するクラス.
	/// </summary>
	public class StampBalloon : MonoBehaviour
	{
		#region 編集用変数

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private UnityEngine.UI.RawImage stamp;

		#endregion

		#region プライベート変数

		private int textureId;

		#endregion

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		private void OnDisable()
		{
			this.textureId = 0;
		}

		public void Setup(int id)
		{
			this.SetActive(true);

			// Repeating Setup with the same ID leaves the balloon as it is, without replaying the
			// hide.
			if (this.textureId != id)
			{
				this.textureId = id;
				this.stamp.enabled = false;
				this.stamp.texture = null;

				if (this.animator.isActiveAndEnabled)
				{
					// Playing at normalized time 1 jumps straight to the end of the Hide state.
					this.animator.Play("Hide", 0, 1f);
					this.animator.SetBool("IsShow", false);
				}
				WarRoomManager.Asset.LoadStamp(this.textureId);
			}
		}

		public void UpdateStamp()
		{
			// A disabled stamp image marks a stamp that is not shown yet. The image is only filled
			// while the animator is active and an ID is set.
			if (this.stamp.enabled == false
				&& this.animator.isActiveAndEnabled
				&& 0 < this.textureId)
			{
				this.stamp.texture = WarRoomManager.Asset.GetStamp(this.textureId);

				if (this.stamp.texture != null)
				{
					this.stamp.enabled = true;
					this.stamp.SetNativeSize();

					if (this.animator.isActiveAndEnabled)
					{
						this.animator.SetBool("IsShow", true);
					}
				}
			}
		}
	}
}
