/*
 * Header bar for guild screens. It shows the current path name and animates in or out depending on
 * whether a name is set. The back button forwards to whichever callback was registered last, and
 * does nothing if none was.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Guild.UI
{
	public class UIMenu : MonoBehaviour
	{
		[SerializeField]
		Animator animator = null;

		[SerializeField]
		Text pathName = null;

		Action onBack;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void SetPathName(string name)
		{
			pathName.text = name;
			if (animator.isActiveAndEnabled)
				animator.SetBool("IsShow", !string.IsNullOrEmpty(name));
		}

		public void SetBackAction(Action action)
		{
			onBack = action;
		}

		public void OnBack()
		{
			if (onBack != null)
				onBack();
		}
	}
}
