/*
 * Abstract base that puts the Home setup actions under one NodeCanvas category and gives them a
 * single static KeepData shared by every subclass.
 */
using UnityEngine;
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using HomeEngine.UI;
using Menu;
using DG.Tweening;
using BattleEngine;

namespace HomeEngine.Task {
	[Category("Maken/Home/Setup")]
	public abstract class HomeSetupTask : ActionTask
	{
		protected static KeepData keepData;
	}
}
