/*
 * Opens the name or comment editor chosen by the inspector type. It shows the child panel, sets
 * the prompt, and prefills StatusInput with the stored value and the edit type, which
 * StatusOkButton reads when submitting.
 */
using UnityEngine;

namespace StatusEngine
{
	public class StatusEdit : MonoBehaviour 
	{
		public enum EditType
		{
			Name , Comment
		}

		[SerializeField] EditType type;
		[SerializeField] StatusChange statusChange;
		[SerializeField] GameObject child;
		[SerializeField] StatusInput input;

		public void ChildActive(bool value)
		{
			child.SetActive (value);
		}

		void OnClick()
		{
			ChildActive (true);
			switch(type)
			{
				case EditType.Name:
					statusChange.SetupText ("あなたの名前を入力してください", string.Empty);
					input.SetupInput (statusChange.PlayerName, EditType.Name);
					break;
				case EditType.Comment:
					statusChange.SetupText ("コメントを入力してください", string.Empty);
					input.SetupInput (statusChange.PlayerComment, EditType.Comment);
					break;
			}
		}
	}
}
