/*
 * Text input dialog for guild screens: callers set its title, annotation, initial text, character
 * limit and OK callback, then read InputValue back.
 */
using UnityEngine;
using System;

namespace GuildEngine
{
	public class GuildInput : MonoBehaviour
	{
		[SerializeField]
		private GameObject rootObject;
		[SerializeField]
		private UIInput input;
		[SerializeField]
		private UIButton button;
		[SerializeField]
		private UILabel title;
		[SerializeField]
		private UILabel annotation;

		private Action _callback;

		private bool replaceEnable = true;
		public bool ReplaceEnable { get { return this.replaceEnable; } set { this.replaceEnable = value; } }
		public string InputValue { get { return this.input.value; } set { this.input.value = value; } }

		public void SetInputLimit(int limit)
		{
			this.input.characterLimit = limit;
		}

		public void RootActive(bool value)
		{
			this.rootObject.SetActive(value);
		}

		/// <summary>
		/// SetCallback must have been called before OK is pressed, since the callback is invoked
		/// without a null check.
		/// </summary>
		public void OnOkButton()
		{
			this._callback();
		}

		/// <summary>
		/// Enables OK only for non-empty text; when ReplaceEnable is true it also strips
		/// Environment.NewLine sequences and submits the stripped value.
		/// </summary>
		public void SetName()
		{
			this.button.isEnabled = (0 < this.input.value.Length);
			if (this.replaceEnable)
			{
				this.input.value = input.value.Replace(Environment.NewLine, string.Empty);
				this.input.Submit();
			}
		}

		/// <summary>
		/// Same stripping and submit as SetName, but regardless of ReplaceEnable and without
		/// touching the button.
		/// </summary>
		public void ReplaceReturn()
		{
			this.input.value = input.value.Replace(Environment.NewLine, string.Empty);
			this.input.Submit();
		}

		public void SetCallback(Action c)
		{
			this._callback = c;
		}

		public void SetInputLabel(string s)
		{
			this.input.value = s;
		}

		public void SetTitle(string s)
		{
			this.title.text = s;
		}

		public void SetAnnotation(string s)
		{
			this.annotation.text = s;
		}
	}
}
