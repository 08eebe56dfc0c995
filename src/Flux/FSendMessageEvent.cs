/*
 * Flux timeline event that, when triggered with a non-empty message, calls SendMessage with that
 * method name on the owner's GameObject; finishing and stopping do nothing.
 */
using System;
using UnityEngine;

namespace Flux
{
	[FEventAttribute("Game Object/Send Message")]
	public class FSendMessageEvent : FEvent
	{
		[SerializeField] private string	message;

		protected override void OnTrigger (float timeSinceTrigger)
		{
			if (!(string.IsNullOrEmpty(message)))
				Owner.gameObject.SendMessage(message);
		}
		protected override void OnFinish ()
		{

		}
		protected override void OnStop ()
		{

		}
	}
}
