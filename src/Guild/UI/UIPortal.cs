/*
 * Drives the portal screen. It fills in the top character's texture, name, message and voice,
 * toggles the mascot and character layers on the Animator, and locks the create button below rank
 * 30. The button handlers only set GuildManager's portal state. HideCharacter and ShowCharacter
 * let callers poll whether the Character View layer is in a given state. While the Animator is
 * inactive they report true, so waiting code does not stall.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Guild.UI
{
	using Global.UI;
	using Nordatro;
	using Model;

	public class UIPortal : MonoBehaviour
	{
		[SerializeField]
		Animator animator = null;

		[SerializeField]
		RawImage characterImage = null;

		[SerializeField]
		Text characterName = null;

		[SerializeField]
		Text characterMessage = null;

		[SerializeField]
		ButtonEvent createButton = null;

		[SerializeField]
		Sprite[] createSprites = null;

		ISoundPlayer characterVoice;

		public bool HideCharacter
		{
			get { return AnimatorCharacterViewStateEnded("Hide"); }
		}
		public bool ShowCharacter
		{
			get { return AnimatorCharacterViewStateEnded("Show"); }
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		void OnDisable()
		{
			// Disabling the portal stops the voice, fading it out over half a second if it is
			// still playing.
			StopVoice();
		}

		public void Setup()
		{
			var character = GuildManager.Data.TopCharacter;
			characterImage.texture = GuildManager.Asset.GetCharacter(character);
			characterImage.SetNativeSize();

			characterName.text = character.name;
			characterMessage.text = character.message;

			EnableCharacter(true);

			// The old voice is stopped first, so a repeated Setup replaces it instead of adding a
			// second one. A new voice plays only when both ids are positive.
			StopVoice();
			if (character.character_id > 0 && character.voice_id > 0)
				characterVoice = SoundController.PlaySystemVoice(character.character_id, character.voice_id, true);

			var isTaboo = Menu.UserManager.Rank < 30;
			createButton.SetTaboo(isTaboo);
			// createSprites needs at least two entries: index 0 is used when the button is locked
			// and index 1 when it is unlocked.
			createButton.SetImage(createSprites[isTaboo? 0 : 1], true);
		}

		public void StopVoice()
		{
			if (characterVoice != null)
			{
				if (characterVoice.IsPlaying)
					characterVoice.Stop(0.5f);
				characterVoice = null;
			}
		}

		public void EnableMascot(bool value)
		{
			if (animator.isActiveAndEnabled)
				animator.SetBool("ShowMascot", value);
		}

		public void EnableCharacter(bool value)
		{
			if (animator.isActiveAndEnabled)
				animator.SetBool("ShowCharacter", value);
		}

		public bool AnimatorCharacterViewStateEnded(string clip)
		{
			if (animator.isActiveAndEnabled)
			{
				var layer = animator.GetLayerIndex("Character View");
				var info = animator.GetCurrentAnimatorStateInfo(layer);
				// 0f <= normalizedTime holds from the first frame in a state, so being in the
				// named state is enough to return true.
				return info.IsName(clip) && 0f <= info.normalizedTime;
			}
			else
				return true;
		}

		public void ShowMascot()
		{
			EnableMascot(true);
		}

		#region Button

		public void OnGuildCreate()
		{
			GuildManager.State.PortalState = PortalState.Create;
		}

		public void OnGuildSearch()
		{
			GuildManager.State.PortalState = PortalState.Search;
		}

		public void OnGuildRequest()
		{
			GuildManager.State.PortalState = PortalState.Request;
		}

		public void OnGuildRecruit()
		{
			GuildManager.State.PortalState = PortalState.Recruit;
		}

		#endregion Button
	}
}
