using System.Linq;
using UnityEngine;
using Nordatro;

namespace ArmoryEngine
{
	/// <summary>
	/// The Main scroll bar script for the Main Scroll View scene.
	/// </summary>
	public class ArmoryScrollbar : MonoBehaviour
	{
		/// <summary>
		/// The scroll camera is the main camera of the scroll view.
		/// </summary>
		[SerializeField]
		private GameObject scrollCamera;
		/// <summary>
		/// The scroll bar for the main scroll view scene.
		/// </summary>
		[SerializeField]
		private UIScrollBar scrollbar;
		/// <summary>
		/// The position of the first skeleton of the loaded skeletons.
		/// </summary>
		private Vector3 startPosition;
		/// <summary>
		/// The end skeleton of the loaded skeleltons. The last made skeleton.
		/// </summary>
		private Vector3 endPosition;
		private IOrderedEnumerable<GameObject> sortedList;
		/// <summary>
		/// The objects parent is need to determine the distance of the objects.
		/// </summary>
		[SerializeField]
		private Transform objectsParent;
		/// <summary>
		/// The distance between the start and end positions.
		/// </summary>
		private float adjust, dist;
		/// <summary>
		/// This is for the scroll bar. Sets a spring strength for the slider movement.
		/// </summary>
		[SerializeField]
		private float barSpringStrength;
		/// <summary>
		/// This instance is used to get the screen size relative to the widgets;
		/// </summary>
		[SerializeField]
		private UIWidget screenSize;
        /// <summary>
        /// The camera that the trigger box is attached;
        /// </summary>
        [SerializeField]
        private UIDraggableCamera camera;

		private int count = 1;
		private float defaultBarSize;

		void Update()
		{
			if (scrollbar == null)
				scrollbar = this.GetComponent<UIScrollBar>();

			if (ArmorySceneManager.Instance.CurrentStateName == "Top" && ArmoryMaker.Instance.repositionEnd) {
				// Both positions at zero mean "not measured yet"; ResetPosition restores this so
				// the next Update measures again.
				if(startPosition == Vector3.zero && endPosition == Vector3.zero) {
					SetupScrollbar();
				} else {
					float distance = startPosition.y - scrollCamera.transform.localPosition.y;
					// Gives 0 at startPosition and 1 at endPosition, and falls outside 0..1 when
					// scrolled past either end.
					float percent = distance / dist;

					if (startPosition.y >= scrollCamera.transform.localPosition.y)
						scrollbar.value = percent;
					else
						scrollbar.value = 0;

					// Spring back at both ends
					if ((percent > 1f || percent < 0f) && scrollbar.barSize > 0.001f) {
						// The bar shrinks by the overshoot divided by barSpringStrength. For
						// example, with defaultBarSize 0.4, strength 10 and percent 1.2, it
						// becomes 0.4 - 0.02 = 0.38.
						scrollbar.barSize = defaultBarSize - (percent > 1f ? Mathf.Abs(percent - 1f)/barSpringStrength : Mathf.Abs(percent) / barSpringStrength);
					} else if (!(percent > 1f || percent < 0f)) {
						// Restores the full size once back within range.
						scrollbar.barSize = defaultBarSize;
					}
				}
			}
		}

		void SetupScrollbar()
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(objectsParent);		
			
			float endAdjust = 0;
			// The lines below read firstScrollCameraPosition without waiting for this coroutine to
			// finish.
			StartCoroutine(SingletonMonoBehaviour<ArmoryMaker>.Instance.ScrollCameraFit());
					
				startPosition = SingletonMonoBehaviour<ArmoryMaker>.Instance.firstScrollCameraPosition;
				endAdjust = Vector3.Distance(SingletonMonoBehaviour<ArmoryMaker>.Instance.firstScrollCameraPosition, b.max);
				// The bottom of the bounds, raised by the gap between the first camera position
				// and the top of the bounds.
				endPosition = b.min + new Vector3(0,endAdjust,0);

				dist = Vector3.Distance(startPosition, endPosition);
			
			// The visible height over the content height, for example 600 / 1500 = 0.4.
			float val = screenSize.height/b.size.y;
			defaultBarSize = val;
			scrollbar.barSize = defaultBarSize;
		}

		public void ResetPosition()
		{
			startPosition = Vector3.zero;
			endPosition = Vector3.zero;
		}
	}
}
