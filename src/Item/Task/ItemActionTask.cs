/*
 * Base class for item actions. Its OnExecute points the menu's back button at this task's OnBack.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Item.Task {
	[Category("Maken/Item")]
	public abstract class ItemActionTask : ActionTask {
		protected override void OnExecute() {
			ItemManager.UI.Menu.SetBackAction(OnBack);
		}
		
		protected virtual void OnBack() {}
	}
}
