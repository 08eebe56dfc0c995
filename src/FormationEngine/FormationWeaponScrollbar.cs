/*
 * Maps the scroll camera's position onto a scrollbar while the scene state is Weapon or JobList
 * and that list's maker has set repositionEnd. The first such frame measures the list bounds and
 * stores the start and end positions; later frames turn the camera's distance from the start into
 * a bar value and shrink the bar on overscroll. ResetPosition clears the stored positions so the
 * next qualifying frame measures again.
 */
using UnityEngine;
using Nordatro;

namespace FormationEngine
{
		public class FormationWeaponScrollbar : MonoBehaviour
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

        /// <summary>
        /// Both zero means not yet measured, which is how Update decides to call SetupScrollbar.
        /// </summary>
        private Vector3 startPosition, endPosition;

        private float dist, defaultBarSize, adjust = 0.3f;
				
				private void Update ()
				{

						if (scrollbar == null) {
								scrollbar = this.GetComponent<UIScrollBar> ();
						}
						if (SingletonMonoBehaviour<FormationSceneManager>.Instance.CurrentStatus == "Weapon" && SingletonMonoBehaviour<WeaponMaker>.Instance.repositionEnd
								|| SingletonMonoBehaviour<FormationSceneManager>.Instance.CurrentStatus == "JobList" && SingletonMonoBehaviour<JobMaker>.Instance.repositionEnd) {
								if (startPosition == Vector3.zero && endPosition == Vector3.zero) {
										SetupScrollbar ();
								} else {
										float current;
										if (SingletonMonoBehaviour<FormationSceneManager>.Instance.CurrentStatus == "Weapon") {
												current = startPosition.y - scrollCamera.transform.localPosition.y;
										} else {
												current = startPosition.y - scrollCamera.transform.localPosition.y;
										}
										// Example: start y 100, camera y 40 and dist 300 give 60 /
										// 300 = 0.2.
										float scrollValue = current / dist;
										// When the camera is above its start, scrollValue is
										// negative and the bar is pinned to 0.
										if (startPosition.y >= scrollCamera.transform.localPosition.y) {
												scrollbar.value = scrollValue;
										} else {
												scrollbar.value = 0f;
										}

										// Overscroll shrinks the bar by the overshoot divided by
										// barSpringStrength, and only while the bar is above
										// 0.001; e.g. default 0.5, scrollValue 1.2 and strength 4
										// give 0.5 - 0.2 / 4 = 0.45.
										if (scrollValue > 1f || scrollValue < 0f) {
												if (scrollbar.barSize > 0.001f) {
														scrollbar.barSize = defaultBarSize - (scrollValue > 1f ? Mathf.Abs (scrollValue - 1f) / barSpringStrength : Mathf.Abs (scrollValue) / barSpringStrength);
												}
										} else {
												if (!(scrollValue > 1f) && !(scrollValue < 0f)) {
														scrollbar.barSize = defaultBarSize;
												}
										}
								}
						}
				}

				/// <summary>
				/// Setups the scrollbar.
				/// </summary>
				private void SetupScrollbar ()
				{
						Bounds result = NGUIMath.CalculateRelativeWidgetBounds (objectsParent);
            float fDist = 0f;

						switch (SingletonMonoBehaviour<FormationSceneManager>.Instance.CurrentStatus) {
						case "Weapon":
                      StartCoroutine(SingletonMonoBehaviour<WeaponMaker>.Instance.ScrollCameraFit());
                      startPosition = SingletonMonoBehaviour<WeaponMaker>.Instance.firstScrollCameraPosition;
                      fDist = Mathf.Abs (SingletonMonoBehaviour<WeaponMaker>.Instance.firstScrollCameraPosition.y - result.max.y);
                      break;
            case "JobList":
                      StartCoroutine(SingletonMonoBehaviour<JobMaker>.Instance.ScrollCameraFit());
                      startPosition = SingletonMonoBehaviour<JobMaker>.Instance.firstScrollCameraPosition;
                      fDist = Mathf.Abs (SingletonMonoBehaviour<JobMaker>.Instance.firstScrollCameraPosition.y - result.max.y);
                      break;
						}
            endPosition = result.min + new Vector3 (0f, fDist, 0f);
            dist = Mathf.Abs (startPosition.y - endPosition.y);
						// Bar size is visible height over content height, e.g. a 600-high screen
						// over 1200 of content gives 0.5.
						float value = screenSize.height / result.size.y;
						defaultBarSize = value;
						scrollbar.barSize = defaultBarSize;
				}

				public void ResetPosition ()
				{
            startPosition = Vector3.zero;
            endPosition = Vector3.zero;
				}

		}
}
