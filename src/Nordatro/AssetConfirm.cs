/*
 * Drives a confirmation dialog. A Show overload fills the two labels, activates the dialog and its
 * touch receiver, and stores one callback. A button handler records the choice and sets the
 * animator's IsClose flag. Update then waits for the Hide state to finish, hides everything and
 * runs the stored callback once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
	public class AssetConfirm : MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private TouchReceiver receiver;
		[SerializeField] private Text uiText1;
		[SerializeField] private Text uiText2;
		[SerializeField] private GameObject cancelButton;

		/// <summary>
		/// Choice recorded by NoBtn or YesBtn and passed to onSelect once the close animation ends.
		/// </summary>
		private bool yes;
		private System.Action<bool> onSelect;
		private System.Action onSubmit;
		private AnimatorStateInfo info;

		private void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			// A normalizedTime of 1 or more means the Hide clip has played through once. Each
			// callback is cleared before it runs, so later frames do not fire it again, and a
			// callback that calls Show keeps its new callback.
			if( info.IsName( "Hide" ) && 1f <= info.normalizedTime )
			{
				receiver.SetActive( false );
				SetActive( false );

				if (onSelect != null)
				{
					var tmp = onSelect;
					onSelect = null;
					tmp( yes );
					return;
				}

				if (onSubmit != null)
				{
					var tmp = onSubmit;
					onSubmit = null;
					tmp();
				}
			}
		}

		public void SetActive( bool value )
		{
			gameObject.SetActive( value );
		}

		public void Show( string text1, string text2, System.Action onSubmit)
		{
			Setup(text1, text2);
			this.onSubmit = onSubmit;
			onSelect = null;
			cancelButton.SetActive(false);
		}

		public void Show(string text1, string text2, System.Action<bool> onSelect)
		{
			Setup(text1, text2);
			onSubmit = null;
			this.onSelect = onSelect;
			cancelButton.SetActive(true);
		}

		private void Setup(string text1, string text2)
		{
			receiver.SetActive( true );
			SetActive( true );

			// A null or empty string hides its label rather than leaving a blank line.
			uiText1.gameObject.SetActive(!string.IsNullOrEmpty(text1));
			uiText1.text = text1;

			uiText2.gameObject.SetActive(!string.IsNullOrEmpty(text2));
			uiText2.text = text2;
		}

		public void NoBtn()
		{
			yes = false;
			animator.SetBool("IsClose", true);
		}

		public void YesBtn()
		{
			yes = true;
			animator.SetBool("IsClose", true);
		}
	}
}
