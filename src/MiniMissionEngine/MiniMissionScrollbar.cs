/**********************************************
 * ミニミッションスクロールバー.
 **********************************************/

namespace MiniMissionEngine
{
    using UnityEngine;
    using System.Collections;
    using Menu;
    using Nordatro;
    using System.Linq;
    using Model;

	/// <summary>
	/// ミニミッションのスクロールバーを管理するクラス.
	/// </summary>
	public class MiniMissionScrollbar : MonoBehaviour {
		[SerializeField]
        private GameObject scrollCamera = null;
		[SerializeField]
        private UIScrollBar scrollbar = null;
		/// <summary>
		/// Divides the overscroll amount when the bar shrinks, so larger values make the bar shrink
		/// less past either end.
		/// </summary>
		[SerializeField]
        private float barSpringStrength = 0f;
		[SerializeField]
        private Transform objectsParent = null;
        /// <summary>
        /// Both values at zero mean the scrollbar is not set up yet. Update starts SetupScrollbar
        /// while both are zero, and ResetPosition sets them back to zero to force a new setup.
        /// </summary>
        private Vector3 startPosition = Vector3.zero;
        private Vector3 endPosition = Vector3.zero;
        private float dist = 0f;
        private float defaultBarSize = 0f;
		private IOrderedEnumerable<GameObject> sortedList = null;

		/// <summary>
		/// 更新.
		/// </summary>
        private void Update()
        {
			if (this.scrollbar == null) {
				this.scrollbar = this.GetComponent<UIScrollBar>();
			}
			// リポジションEndを通過していたら.
			if (SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.repositionEnd
				&& SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.CurrentStateName == "List")
			{
				// 初期化.
				if (startPosition == Vector3.zero && endPosition == Vector3.zero)
					StartCoroutine(SetupScrollbar());
				// 処理中.
				else {
					// val is the fraction scrolled. With startPosition.y at 10 and endPosition.y
					// at -10 (dist 20) and the camera at y 0, val is 0.5. When the camera is above
					// the top, the value is pinned to 0.
					var currentPosition = startPosition.y - scrollCamera.transform.position.y;
                    var val = currentPosition / this.dist;
                    // スクロールの上部に合わせる.
                    if (startPosition.y >= scrollCamera.transform.position.y)
                        this.scrollbar.value = val;
                    else
                        this.scrollbar.value = 0;

					// スクロールバーの大きさを調整.
					if (val > 1 || val < 0) {
						// ガードを入れる.
						if (this.scrollbar.barSize > 0.001f) {
							// Past either end, the bar shrinks by the overshoot divided by
							// barSpringStrength: val 1.2 with a strength of 2 gives defaultBarSize
							// - 0.1. Once barSize is at or below 0.001, it stays unchanged until
							// val comes back within 0 to 1.
							this.scrollbar.barSize = this.defaultBarSize - ((val > 1 ? Mathf.Abs(val - 1) : Mathf.Abs(val)) / barSpringStrength);
						}
					}
					else {
						this.scrollbar.barSize = this.defaultBarSize;
					}
                }
            }
        }

		/// <summary>
		/// スクロールバーのセットアップ.
		/// </summary>
        IEnumerator SetupScrollbar()
        {
            // フレームの終わりまで待つ.
            yield return new WaitForEndOfFrame();

			// ゲームオブジェクトの一番高いポジションと低いポジションの座標.
            var bounds = NGUIMath.CalculateAbsoluteWidgetBounds(this.objectsParent);

			StartCoroutine(SceneManager<MiniMissionSceneManager>.Instance.ListUI.ScrollCameraFit());

			// Both ends are pulled inward by adjust, which shortens the range between them by 1.9
			// world units.
			this.startPosition = bounds.max - new Vector3(0, adjust);
			this.endPosition = bounds.min + new Vector3(0, adjust);
			// 起点間の距離.
			this.dist = Mathf.Abs(this.startPosition.y - this.endPosition.y);
			// バーの調整.
            float barSize = 0.5f / this.dist;
            // The bar size is inversely proportional to the content's height, so a dist of 5 gives
            // 0.1.
            this.defaultBarSize = barSize;
            this.scrollbar.barSize = this.defaultBarSize;
		}

		/// <summary>
		/// スクロールバーの初期化.
		/// </summary>
		public void ResetPosition()
		{
			this.startPosition = Vector3.zero;
			this.endPosition = Vector3.zero;
		}

		private float adjust = 0.95f;
    }
}
