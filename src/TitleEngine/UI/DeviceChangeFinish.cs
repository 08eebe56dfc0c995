/*
 * Device-takeover screen: shows the user code, restarts the title with a cleared UUID, or opens
 * the help page.
 */
using UnityEngine;
using System.Collections;
using Nordatro;

namespace TitleEngine.UI {
    public class DeviceChangeFinish : MonoBehaviour {
		[SerializeField]
		UILabel id;

		public void Setup(string id) {
			this.id.text = "ID:" + string.Join(",", id.SubstringAtCount(3).ToArray());
		}

		public void OnStart()
		{
			PersonalData.UUID = string.Empty;
			// Clearing the UUID before the reload makes ActionStartup and ActionRegister treat the
			// next title run as a first launch.
			StartCoroutine(Reboot());
		}

		IEnumerator Reboot()
		{
			yield return new WaitForEndOfFrame();
			Application.LoadLevel("Title");
		}

		public void OnSupport() {
			Application.OpenURL(MakenConfig.WebView.Help + "#help702");
		}
    }
}
