/*
 * Plays a character cut-in with a voice line, driven by its own Update while the object is active.
 * SetActive(true) loads the image and starts the Cutin coroutine. When the coroutine ends, Update
 * stops the voice if it is still playing and hides the object. The coroutine waits out the In
 * animation and then the voice, either of which a skip cuts short, and then plays Out to its end.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using System.Collections;

namespace ShopEngine.UI
{
	public class CutinRily : MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private RawImage character;

		private bool playVoice;
		private bool isSkip;
		private IEnumerator cutin;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);

			if(value)
			{
				// Without an image, no new coroutine is started, and Update hides the object on
				// its next run.
				if(Setup())
				{
					cutin = Cutin();
				}
			}
			else
			{
				character.enabled = false;
			}
		}

		private void Update()
		{
			if(cutin != null)
			{
				if(!cutin.MoveNext())
				{
					cutin = null;
				}
			}

			if(cutin == null)
			{
				if(playVoice)
				{
					SoundController.StopVoice(2001, 52);
				}
				SetActive(false);
			}
		}

		private bool Setup()
		{
			character.enabled = true;

			character.texture = ShopManager.Asset.RilyImage();
			if(character.texture == null)
			{
				character.enabled = false;
				return false;
			}
			character.SetNativeSize();
			return true;
		}

		public void OnSkip()
		{
			Debug.Log("Cutin Skip");
			isSkip = true;
		}

		private IEnumerator Cutin()
		{
			playVoice = true;
			isSkip = false;

			// The completion callback clears playVoice, which both the wait below and Update's
			// stop check read.
			SoundController.PlayVoice(2001, 52, false, null, (ISoundPlayer _) =>
			{
				playVoice = false;
			});

			AnimatorStateInfo info;
			// Each check yields first, so the Animator gets a frame to enter In. The loop also
			// ends as soon as the current state is not In.
			do
			{
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo(0);
			} while(!isSkip && info.IsName("In") && info.normalizedTime < 1f);

			while(!isSkip && playVoice) yield return null;

			// A skip shortens only the In and voice waits; the Out animation always plays to its
			// end.
			animator.Play("Out");
			do
			{
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo(0);
			} while(info.IsName("Out") && info.normalizedTime < 1f);
		}
	}
}
