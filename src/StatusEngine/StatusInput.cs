/*
 * Holds the edit text field. SetupInput prefills it and sets the character limit. OnChange strips
 * line breaks and enables the OK button, disabling it only for an empty name.
 */
using UnityEngine;

namespace StatusEngine
{
	public class StatusInput : MonoBehaviour 
	{
		[SerializeField] UIInput input;
		[SerializeField] UILabel uiLabel;
		[SerializeField] UIButton button;
		/// <summary>
		/// Set by SetupInput and read by StatusOkButton to choose between the rename and comment
		/// requests.
		/// </summary>
		public StatusEdit.EditType editType;

		public void SetupInput(string value, StatusEdit.EditType type)
		{
			input.value = value;
			editType = type;
			switch(type)
			{
				case StatusEdit.EditType.Comment:
					input.characterLimit = 42;
					break;
				case StatusEdit.EditType.Name:
					input.characterLimit = 12;
					break;
			}
		}

		/// <summary>
		/// The setter also mirrors the value into uiLabel, while the getter reads only the input
		/// field.
		/// </summary>
		public string InputValue{ get { return input.value; } set { input.value = value; uiLabel.text = value; } }

		public void SetName()
		{
			Menu.UserManager.playerName = input.value.Replace("\n",string.Empty);
		}

		public void OnChange()
		{
			if(editType==StatusEdit.EditType.Name)
			{
				if(input.value.Length>0)
				{
					button.isEnabled = true;
                    input.value = input.value.Replace("\n", string.Empty);
                }
                else
				{
					button.isEnabled = false;
                }
			}
			else
			{
                button.isEnabled = true;
                input.value = input.value.Replace("\n", string.Empty);
            }
        }
    }
}
