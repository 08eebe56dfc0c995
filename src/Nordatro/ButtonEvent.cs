/*
 * Plays a back or next tap sound chosen by a serialized flag, then fires the click event set in
 * the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Nordatro
{
	public class SoundButtonEvent : MonoBehaviour
	{
		[SerializeField]
		private bool isBackSound = false;
		[SerializeField]
		private UnityEvent onClick = null;

		private void OnClick()
		{
			if ( isBackSound ) {
				AudioManager.PlaySE( Sound.SE.TapBack );	
			} else {
				AudioManager.PlaySE( Sound.SE.TapNext );
			}
			// The sound is requested before any listener runs.
			onClick.Invoke();
		}
	}
}
