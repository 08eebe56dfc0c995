/*
 * Base for blacksmith actions: executing one routes the menu's back button to its OnBack, which is
 * empty unless overridden, and TutorialReinforce shows the reinforce tutorial popup.
 */
using System;
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;

namespace Blacksmith.Task
{
	[Category ("Maken/Blacksmith")]
	public abstract class BlacksmithActionTask : ActionTask
	{
		protected override void OnExecute ()
		{
			BlacksmithManager.UI.Menu.SetBackAction( OnBack );
		}

		protected virtual void OnBack()
		{
		}

		protected void TutorialReinforce()
		{
			SceneFront.TryAction (front => front.PopupTutorial.Show (PopupTutorial.Type.tutorial_popup_reinforce));
		}
	}
}
