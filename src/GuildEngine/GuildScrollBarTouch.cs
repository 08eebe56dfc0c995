/*
 * Drives a scroll camera from a press on a vertical bar. While the bar is held, each frame maps
 * the touch height inside the bar to a fraction of the content height. The drag camera is then
 * placed that far below GuildWeaponMaker's starting scroll camera position, keeping that
 * position's x and z.
 */
using Nordatro;
using UnityEngine;

namespace GuildEngine {
	/// <summary>
	/// ギルド制作画面の武器プレビュースクロールバー
	/// </summary>
	public class GuildScrollBarTouch : MonoBehaviour {
		[SerializeField] private UIWidget touchArea;
		[SerializeField] private UIDraggableCamera dragCamera;
		[SerializeField] private Transform objectsParent;

		private bool onTouch;

		/// <summary>
		/// NGUI press message: tracking starts when the bar is pressed and stops when it is
		/// released or when Update sees the touch leave the allowed area.
		/// </summary>
		private void OnPress (bool onTouch) {
			this.onTouch = onTouch;
		}

		private void Update () {
			if (this.onTouch) {
				Bounds selectBounds = NGUIMath.CalculateAbsoluteWidgetBounds(touchArea.transform);
				Bounds objectBounds = NGUIMath.CalculateAbsoluteWidgetBounds(objectsParent);
				Vector3 objectPos = new Vector3(objectBounds.min.x, objectBounds.min.y + 1, objectBounds.min.z);

				// Tracking continues while the touch is to the right of a point 0.02 units left of
				// this object, or above the bar's top edge. Any other touch position stops
				// tracking until the next press.
				if (UICamera.lastWorldPosition.x > base.transform.position.x - 0.02f || selectBounds.max.y < UICamera.lastWorldPosition.y) {
					var lastTackDif = selectBounds.max.y - UICamera.lastWorldPosition.y;
					var selectParentDif = CalcDistanceY(selectBounds.max, selectBounds.min);
					// The ratio is clamped to the range 0 to 1.
					float per = (lastTackDif / selectParentDif) >= 0 ? (lastTackDif / selectParentDif) : 0f;
					per = per <= 1 ? per : 1f;
					// Example: a bar spanning y 0 to 2, touched at y 1.5, gives per 0.25. Content
					// spanning y 0 to 10 gives boundsDif 9, because it is measured to one unit
					// above the bottom. The camera therefore ends up 2.25 below its starting y.
					var boundsDif = CalcDistanceY(objectBounds.max, objectPos);
					dragCamera.transform.position = new Vector3(SingletonMonoBehaviour<GuildWeaponMaker>.Instance.firstScrollCameraPosition.x,
						SingletonMonoBehaviour<GuildWeaponMaker>.Instance.firstScrollCameraPosition.y - (boundsDif * per),
						SingletonMonoBehaviour<GuildWeaponMaker>.Instance.firstScrollCameraPosition.z);
				} else {
					this.onTouch = false;
				}
			}
		}

		private float CalcDistanceY (Vector3 a, Vector3 b) {
			return Mathf.Abs(Mathf.Max(a.y, b.y) - Mathf.Min(a.y, b.y));
		}
	}
}
