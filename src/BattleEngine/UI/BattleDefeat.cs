/*
 * Shows the defeat screen. SetGirlTexture puts a texture on the character image at its native
 * size, and ShowDefeat sets the Animator's IsShow flag and waits until the Loop state is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace BattleEngine.UI
{
	public class BattleDefeat : MonoBehaviour
	{	
		[SerializeField] private Animator animator;
		[SerializeField] private RawImage weaponGirl;

		//================================================================================
		//表示
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		//================================================================================
		//表示
		public void SetGirlTexture(Texture2D texture)
		{
			weaponGirl.texture = texture;
			weaponGirl.SetNativeSize();
		}

		public IEnumerator ShowDefeat()
		{
			animator.SetBool("IsShow", true);

			while (true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				// The coroutine ends as soon as Loop is entered, while that state keeps playing.
				if (info.IsName("Loop"))
				{
					break;
				}

				yield return null;
			}
		}
	}
}
