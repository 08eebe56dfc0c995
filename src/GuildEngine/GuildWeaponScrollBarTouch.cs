/*
 * Lets the player press a touch strip to jump the weapon list. While the press lasts, each frame
 * maps the touch height within the strip to a fraction from 0 to 1. It then moves the drag camera
 * down from the maker's first camera position by that fraction of the list height. The press ends
 * when the pointer leaves the allowed region.
 */
using Global;
using Nordatro;
using UnityEngine;

namespace GuildEngine
{
	public class GuildWeaponScrollBarTouch : MonoBehaviour
	{
		[SerializeField]
		private UIWidget touchArea;
		
		[SerializeField]
		private UIDraggableCamera dragCamera;
		
		[SerializeField]
		private Transform objectsParent;
		
		private bool onTouch;

		private void OnPress(bool onTouch)
		{
			this.onTouch = onTouch;
		}
		
		private void Update()
		{
			if (onTouch)
			{
				var touchAreaBounds = NGUIMath.CalculateAbsoluteWidgetBounds(touchArea.transform);
				var objectsParentBounds = NGUIMath.CalculateAbsoluteWidgetBounds(objectsParent);
				// Raising the lower bound by 1 makes the travel the list height minus 1.
				var minBounds = new Vector3(objectsParentBounds.min.x, objectsParentBounds.min.y + 1f, objectsParentBounds.min.z);
				
				// Moving keeps going while the pointer is right of this object's x minus 0.02 or
				// above the strip's top. Otherwise onTouch clears until the next press.
				if (UICamera.lastWorldPosition.x > transform.position.x - 0.02f || touchAreaBounds.max.y < UICamera.lastWorldPosition.y)
				{
					// Example: strip top 1.0, bottom -1.0 and touch y 0.5 give 0.5 / 2 = 0.25. A
					// touch above the top gives a negative value, which becomes 0.
					var touchDist = touchAreaBounds.max.y - UICamera.lastWorldPosition.y;
					var touchAreaDist = CalcDistanceY(touchAreaBounds.max, touchAreaBounds.min);
					// The value is clamped between 0 and 1.
					var touchVal = touchDist / touchAreaDist >= 0 ? touchDist / touchAreaDist : 0;
					touchVal = touchVal <= 1 ? touchVal : 1;
					
					var objectsParentDist = CalcDistanceY(objectsParentBounds.max, minBounds);
					dragCamera.transform.position = new Vector3(SingletonMonoBehaviour<GuildWeaponMaker>.Instance.firstScrollCameraPosition.x, 
					                                        	SingletonMonoBehaviour<GuildWeaponMaker>.Instance.firstScrollCameraPosition.y - (objectsParentDist * touchVal), 
					                                        	SingletonMonoBehaviour<GuildWeaponMaker>.Instance.firstScrollCameraPosition.z);
				}
				else
				{
					onTouch = false;
				}
			}
		}
		
		private float CalcDistanceY(Vector3 a, Vector3 b)
		{
			return Mathf.Abs(Mathf.Max(a.y, b.y) - Mathf.Min(a.y, b.y));
		}
	}
}
