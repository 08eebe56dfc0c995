/*
 * Click handler that opens the game's Twitter page in the browser.
 */
namespace MaintenanceEngine
{
	using UnityEngine;

	public class TwitterLink : MonoBehaviour
	{
		private void OnClick()
		{
			Application.OpenURL("https://twitter.com/example_game");
		}
	}
}
