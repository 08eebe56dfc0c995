/*
 * Copies the text input into the shared player name and strips newlines, enabling the button only
 * while the input has text.
 */
using UnityEngine;

namespace UtageEngine
{
	public class Change : MonoBehaviour {

		[SerializeField]
		private UIInput input;

		[SerializeField]
		private UIButton button;

		void Start()
		{
			input.value = Menu.UserManager.playerName;
		}

		public void SetName()
		{
			button.isEnabled = input.value.Length > 0;
			input.value = input.value.Replace("\n", string.Empty);
			Debug.Log(input.value);
            Menu.UserManager.playerName = input.value;
        }
    }
}
