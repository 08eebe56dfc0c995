/*
 * Click handler that opens the game's site in the browser.
 */
namespace MaintenanceEngine
{
	using UnityEngine;

	public class SiteLink : MonoBehaviour
	{
		private void OnClick()
		{
			Application.OpenURL("http://studio.example/game/");
		}
	}
}
