/*
 * Holds a page number and switches one image between an on and an off sprite, resizing it to that
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.UI
{
	public class ScrollDot : MonoBehaviour
	{
		[SerializeField]Image		image		= null;
		[SerializeField]Sprite		pagedotsOn	= null;
		[SerializeField]Sprite		pagedotsOff	= null;
		
		public int Number {get;set;}
		
		public void SetActiveDot(bool value)
		{
			image.sprite = value ? pagedotsOn : pagedotsOff;
			image.SetNativeSize();
		}
	}
}
