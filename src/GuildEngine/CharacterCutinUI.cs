/*
 * Exposes three on/off switches for a cut-in: the Animator bool parameters "IsShow" and
 * "IsFadeout", and the active state of the receiver object.
 */
using UnityEngine;

namespace GuildEngine
{
	public class CharacterCutinUI : MonoBehaviour
	{
		[SerializeField]
		private Animator characterAnimation;
		
		[SerializeField]
		private GameObject receiver;
		
		public void AnimationEnable(bool value)
		{
			characterAnimation.SetBool("IsShow", value);
		}

		public void FadeoutEnable(bool value)
		{
			characterAnimation.SetBool("IsFadeout", value);
		}
		
		public void ReceiverEnable(bool value)
		{
			receiver.SetActive(value);
		}
	}
}
