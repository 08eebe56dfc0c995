/*
 * Shared base for the status screen action tasks, placing them in one editor category.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.Task {
	[Category ("Nordatro/PlayerStatus")]
	public abstract class StatusActionTask : ActionTask {}
}
