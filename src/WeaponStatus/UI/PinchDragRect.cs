using UnityEngine;

namespace WeaponStatus.UI
{
	/// <summary>
	/// ピンチとドラッグ: while enabled, one finger moves this picture and two fingers scale it by
	/// the change of their distance, between minScale and maxScale. ResetScale brings it back to the
	/// middle at a given scale over a given time.
	/// </summary>
	public class PinchDragRect : MonoBehaviour
	{
		[SerializeField]
		float minScale = 0.5f;

		[SerializeField]
		float maxScale = 2.0f;

		Camera uiCamera;
		float baseScale = 1f;

		// A reset in progress: the position and scale it started from and where it ends.
		float resetTime;
		float resetElapsed;
		float resetFromScale;
		float resetToScale;
		Vector3 resetFromPosition;
		bool resetting;

		/// <summary>
		/// The camera that shows this picture; finger movement is read in its screen units.
		/// </summary>
		public void SetCamera (Camera camera)
		{
			this.uiCamera = camera;
		}

		/// <summary>
		/// Sets the scale at once and makes it the scale that the pinch limits are relative to.
		/// </summary>
		public void SetScale (float scale)
		{
			this.resetting = false;
			this.baseScale = scale;
			this.transform.localScale = Vector3.one * scale;
		}

		/// <summary>
		/// Moves back to the middle and to the given scale over time seconds (at once when time is 0).
		/// </summary>
		public void ResetScale (float scale, float time)
		{
			this.baseScale = scale;
			if (time <= 0f) {
				this.resetting = false;
				this.transform.localPosition = Vector3.zero;
				this.transform.localScale = Vector3.one * scale;
				return;
			}
			this.resetTime = time;
			this.resetElapsed = 0f;
			this.resetFromScale = this.transform.localScale.x;
			this.resetToScale = scale;
			this.resetFromPosition = this.transform.localPosition;
			this.resetting = true;
		}

		void OnDisable ()
		{
			// A reset started while enabled still ends where it was going.
			if (this.resetting) {
				this.resetting = false;
				this.transform.localPosition = Vector3.zero;
				this.transform.localScale = Vector3.one * this.resetToScale;
			}
		}

		void Update ()
		{
			if (this.resetting) {
				this.resetElapsed += Time.deltaTime;
				float rate = Mathf.Clamp01(this.resetElapsed / this.resetTime);
				this.transform.localPosition = Vector3.Lerp(this.resetFromPosition, Vector3.zero, rate);
				this.transform.localScale = Vector3.one * Mathf.Lerp(this.resetFromScale, this.resetToScale, rate);
				if (1f <= rate) this.resetting = false;
				return;
			}

			var touches = Input.touches;
			if (touches.Length == 1) {
				Vector2 delta = touches[0].deltaPosition * ScreenToLocal();
				this.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
			}
			else if (2 <= touches.Length) {
				Vector2 p0 = touches[0].position, p1 = touches[1].position;
				float now = Vector2.Distance(p0, p1);
				float before = Vector2.Distance(p0 - touches[0].deltaPosition, p1 - touches[1].deltaPosition);
				if (0f < before) {
					float scale = this.transform.localScale.x * now / before;
					scale = Mathf.Clamp(scale, this.baseScale * this.minScale, this.baseScale * this.maxScale);
					this.transform.localScale = Vector3.one * scale;
				}
			}
		}

		/// <summary>
		/// Local units per screen pixel: the camera's view height over the screen height, divided
		/// by the parent's scale; 1 without a camera.
		/// </summary>
		float ScreenToLocal ()
		{
			if (this.uiCamera == null || Screen.height <= 0) return 1f;
			float worldPerPixel = this.uiCamera.orthographicSize * 2f / Screen.height;
			var parent = this.transform.parent;
			float parentScale = parent != null ? parent.lossyScale.y : 1f;
			return parentScale != 0f ? worldPerPixel / parentScale : worldPerPixel;
		}
	}
}
