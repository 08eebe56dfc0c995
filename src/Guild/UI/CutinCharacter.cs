/*
 * Plays a character cut-in. Show sets the character texture, starts the voice when both ids are
 * positive, and starts the Cutin iterator, which Update steps each frame. The iterator waits for
 * the Show animation to pass its end, then for the voice to finish or be skipped, fades the voice
 * out, sets IsHide, and waits for the Hide animation to end. Once the iterator finishes, Update
 * deactivates the object. Disabling the object also stops the voice.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace Guild.UI
{
	public class CutinCharacter : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private RawImage image;

		private ISoundPlayer voice;
		private IEnumerator enumerator;

		private bool skip;

		public void SetActive(bool value)
		{
			gameObject.SetActive (value);
		}

		public void Show (Model.GuildCharacter character)
		{
			image.texture = GuildManager.Asset.GetCharacter (character);
			// Without a texture the cut-in is never activated, and no voice or animation starts.
			if (image.texture == null) {
				return;
			}

			SetActive (true);
			image.SetNativeSize ();
			if (voice != null && voice.IsPlaying) voice.Stop ();
			if (0 < character.character_id && 0 < character.voice_id) {
				voice = SoundController.PlaySystemVoice (character.character_id, character.voice_id, true, null);
			}
			enumerator = Cutin ();
		}

		private void Update ()
		{
			if (enumerator != null && !enumerator.MoveNext ()) {
				enumerator = null;
			}
			if (enumerator == null) {
				SetActive (false);
			}
		}

		private IEnumerator Cutin ()
		{
			AnimatorStateInfo info;
			do {
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo (0);
			} while (!info.IsName ("Show") || !(1f < info.normalizedTime));

			skip = false;
			while (!skip && voice != null && voice.IsPlaying)
				yield return null;
			StopVoice ();
			animator.SetBool ("IsHide", true);

			do {
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo (0);
			} while (!info.IsName ("Hide") || !(1f < info.normalizedTime));
		}

		private void StopVoice ()
		{
			if (voice != null && voice.IsPlaying) {
				voice.Stop (0.5f);
			}
			voice = null;
		}

		public void OnSkip ()
		{
			skip = true;
		}

		void OnDisable ()
		{
			StopVoice ();
		}
	}
}
