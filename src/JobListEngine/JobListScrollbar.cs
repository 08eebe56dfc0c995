/*
 * Moves an NGUI scrollbar with the scroll camera's height once the job list is in Top and its grid
 * has repositioned. The first such frame measures the list and stores start, end, span and bar
 * size. Later frames map camera travel to a value from 0 to 1 and shrink the bar on overscroll.
 */
using UnityEngine;
using Nordatro;

namespace JobListEngine
{
	public class JobListScrollbar : MonoBehaviour
	{
		[SerializeField]
		private GameObject scrollCamera;

		[SerializeField]
		private UIScrollBar scrollbar;

		[SerializeField]
		private float barSpringStrength;
		
		[SerializeField]
		private Transform objectsParent;

		[SerializeField]
		private UIWidget screenSize;
		
		[SerializeField]
		private UIDraggableCamera camera;
		
		private Vector3 startPosition;

		private Vector3 endPosition;

		private float dist;

		private float defaultBarSize;
		
		private void Update()
		{
			if (this.scrollbar == null)
			{
				this.scrollbar = GetComponent<UIScrollBar>();
			}
			
			if (SingletonMonoBehaviour<JobListSceneManager>.Instance.CurrentStateName == "Top" && SingletonMonoBehaviour<JobListMaker>.Instance.repositionEnd)
			{
				// Zero start and end mean nothing has been measured yet, and ResetPosition returns
				// to this state.
				if (this.startPosition == Vector3.zero && this.endPosition == Vector3.zero)
				{
					this.SetupScrollbar();
				}
				else
				{
					// Example: start y 0, camera y -300 and dist 600 give val 0.5. A camera above
					// the start gives a negative val, and the bar value stays 0.
					var cur = (this.startPosition.y - this.scrollCamera.transform.localPosition.y);
					var val = cur / this.dist;
					
					if (this.startPosition.y >= this.scrollCamera.transform.localPosition.y)
					{
						this.scrollbar.value = val;
					}
					else
					{
						this.scrollbar.value = 0;
					}
					
					if (val > 1.0f || val < 0.0f)
					{
						if (this.scrollbar.barSize > 0.001f)
						{
							// Overscroll shrinks the bar by the overshoot divided by
							// barSpringStrength; a default of 0.4, val 1.2 and strength 2 give
							// 0.3.
							this.scrollbar.barSize = this.defaultBarSize - (val > 1.0f ? Mathf.Abs(val - 1.0f) / this.barSpringStrength : Mathf.Abs(val) / this.barSpringStrength);
						}
					}
					else
					{
						if (val <= 1.0f  && val >= 0.0f)
						{
							this.scrollbar.barSize = this.defaultBarSize;
						}
					}
				}
			}
		}
		
		private void SetupScrollbar()
		{
			var bounds = NGUIMath.CalculateRelativeWidgetBounds(this.objectsParent);
			MakenLog.Debug(bounds.max);
			var offsetY = 0f;
			StartCoroutine(SingletonMonoBehaviour<JobListMaker>.Instance.ScrollCameraFit());
			this.startPosition = SingletonMonoBehaviour<JobListMaker>.Instance.firstScrollCameraPosition;
			// The end is bounds.min raised by the gap between the first camera y and the content
			// top. The bar size is screen height over content height, for example 800/2000 = 0.4.
			offsetY = Mathf.Abs(SingletonMonoBehaviour<JobListMaker>.Instance.firstScrollCameraPosition.y - bounds.max.y);
			this.endPosition = bounds.min + new Vector3(0f, offsetY, 0f);
			MakenLog.Debug(this.startPosition);
			MakenLog.Debug(this.endPosition);
			this.dist = Mathf.Abs(this.startPosition.y - this.endPosition.y);
			var val = this.screenSize.height / bounds.size.y;
			this.defaultBarSize = val;
			this.scrollbar.barSize = this.defaultBarSize;
		}

		public void ResetPosition()
		{
			this.startPosition = Vector3.zero;
			this.endPosition = Vector3.zero;
		}
	}
}
