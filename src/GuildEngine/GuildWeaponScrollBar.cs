/*
 * Drives an NGUI scroll bar from the weapon list's scroll camera while the scene is in weapon-list
 * mode. Zero start and end positions mean the bar needs setup, and ResetPosition forces that after
 * each grid reposition. SetupScrollbar measures the list bounds and takes the maker's first camera
 * position as the top. It sizes the bar by the ratio of screen height to content height.
 */
using Global;
using Nordatro;
using UnityEngine;
using UnityEngine.Serialization;
using System.Linq;

namespace GuildEngine
{
	public class GuildWeaponScrollBar : MonoBehaviour
	{
		[SerializeField]
		private GameObject scrollCamera;
		
		[SerializeField]
		private UIScrollBar scrollbar;
		
		[SerializeField]
		private Transform objectsParent;
		
		[SerializeField]
		private float barSpringStrength;
		
		[SerializeField, FormerlySerializedAs("camera")]
		private UIDraggableCamera draggableCamera;
		
		[SerializeField]
		private UIWidget screenSize;
		
		private Vector3 startPosition;
		private Vector3 endPosition;
		private float dist;
		private float defaultBarSize;
		private IOrderedEnumerable<GameObject> sortedList;
		
		private void Update()
		{
			if (scrollbar == null)
			{
				scrollbar = GetComponent<UIScrollBar>();
			}

			var scene = SingletonMonoBehaviour<GuildSceneManager>.Instance;
			
			if (scene.IsWeaponList)
			{
				// Both positions at Vector3.zero act as the "not set up" marker.
				if (startPosition == Vector3.zero && endPosition == Vector3.zero)
				{
					SetupScrollbar();
				}
				else
				{
					// For example, start y 0, camera y -300 and dist 600 give val 0.5. A camera
					// above the start sets the value to 0.
					var pos = startPosition.y - scrollCamera.transform.localPosition.y;
					var val = pos / dist;
                    
					if (startPosition.y >= scrollCamera.transform.localPosition.y)
					{
						scrollbar.value = val;
					}
					else
					{
						scrollbar.value = 0;
					}
					
					// Past either end the bar shrinks. With val 1.2, barSpringStrength 2 and
					// defaultBarSize 0.4, the size becomes 0.4 - 0.1 = 0.3, and shrinking stops
					// once the size is at or below 0.001.
					if (val > 1 || val < 0)
					{
						if (scrollbar.barSize > 0.001f)
						{
							scrollbar.barSize = defaultBarSize - (val > 1 ? Mathf.Abs(val - 1) / barSpringStrength : Mathf.Abs(val) / barSpringStrength);
						}
					}
					else
					{
						scrollbar.barSize = defaultBarSize;
					}
				}
			}
		}

		private void SetupScrollbar()
		{
			var bounds = NGUIMath.CalculateRelativeWidgetBounds(objectsParent);
			float height = 0;
			StartCoroutine(SingletonMonoBehaviour<GuildWeaponMaker>.Instance.ScrollCameraFit());
			startPosition = SingletonMonoBehaviour<GuildWeaponMaker>.Instance.firstScrollCameraLocalPosition;
			// Example: start y 100, bounds max 150 and min -900 give a height of 50, an end y of
			// -850 and a dist of 950.
			height = Mathf.Abs(SingletonMonoBehaviour<GuildWeaponMaker>.Instance.firstScrollCameraLocalPosition.y - bounds.max.y);
			
			endPosition = bounds.min + new Vector3(0, height, 0);
			
			dist = Mathf.Abs(startPosition.y - endPosition.y);
			// For example, a screen of 640 over content of 1280 gives a bar size of 0.5.
			var val = screenSize.height / bounds.size.y;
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
