/*
 * Submits the edit and shows loading. The request is a rename or a comment update, chosen by
 * StatusInput.editType. A reply with no error reason refreshes Status with the returned user, and
 * any other reply shows a warning. Either way the editor panel closes and loading hides.
 */
using UnityEngine;
using Menu;
using Nordatro;

namespace StatusEngine
{
	public class StatusOkButton : MonoBehaviour 
	{
		[SerializeField] GameObject child;
		[SerializeField] StatusInput input;
		[SerializeField] Status status;

		void OnClick()
		{
			SceneFront.TryShowLoading (true, true);
			switch(input.editType)
			{
				case StatusEdit.EditType.Name:
					ApiCall.Rename(input.InputValue, result => {
						if(string.IsNullOrEmpty(result.error_reason))
						{
							status.Setup(result.user);
						}
						else
						{
							SceneFront.TryShowConfirm("不適切と思われる内容を検知しました",()=>{});
						}
						child.SetActive(false);
						SceneFront.TryShowLoading (false, true);
					});
					break;
				case StatusEdit.EditType.Comment:
					ApiCall.UpdateComment(input.InputValue, result => {
						if(string.IsNullOrEmpty(result.error_reason))
						{
							status.Setup(result.user);
						}
						else
						{
							SceneFront.TryShowConfirm("不適切と思われる内容を検知しました",()=>{});
						}
						child.SetActive(false);
						SceneFront.TryShowLoading (false, true);
					});
					break;
			}
		}

		public void OnSubmit()
		{
		}
	}
}
