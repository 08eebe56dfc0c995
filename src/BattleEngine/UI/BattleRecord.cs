/*
 * Shows the win record banner. Setup picks either the perfect sprite or the normal win sprite for
 * both the front and back images. ShowRecord starts the animation and waits until it reaches its
 * Loop state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace BattleEngine.UI
{
	public class BattleRecord : MonoBehaviour
	{	
		[SerializeField] private Animator animator;
		[SerializeField] private Image frontImage;
		[SerializeField] private Image backImage;
		[SerializeField, Space(10f)] private Sprite perfectSprite;
		[SerializeField] private Sprite winSprite;

		//================================================================================
		//表示
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		//================================================================================
		public void Setup(bool isPerfect)
		{
			if (isPerfect)
			{
				frontImage.sprite = perfectSprite;
				backImage.sprite = perfectSprite;
			}
			else
			{
				frontImage.sprite = winSprite;
				backImage.sprite = winSprite;
			}

			// Both images are resized after either branch, so they match whichever sprite was
			// chosen.
			frontImage.SetNativeSize();
			backImage.SetNativeSize();
		}

		//================================================================================
		public IEnumerator ShowRecord()
		{
			// Play jumps straight to the Show state instead of setting a parameter, and the
			// coroutine returns once Loop is entered rather than when Show ends.
			animator.Play("Show");

			while (true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Loop"))
				{
					break;
				}

				yield return null;
			}
		}
	}
}
