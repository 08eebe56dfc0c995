/*
 * Back button that shows or hides itself and sends the Home event to the scene manager.
 */
using UnityEngine;

namespace OptionEngine.UI
{
	/// <summary>
	/// Back Buttonスクリプト
	/// </summary>
	public class BackButton : MonoBehaviour
	{
		public void SetActive (bool value)
		{
			this.gameObject.SetActive (value);
		}

		private void OnClick ()
		{
			Nordatro.SceneManager sceneManager = Nordatro.SceneManager.DoesInstanceExist ();
			// With no scene manager instance, the click does nothing.
			if (sceneManager != null)
				sceneManager.SendEvent (Nordatro.SceneSendKey.Home);
		}
	}
}
