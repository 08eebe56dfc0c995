/*
 * Empty base that puts the lucky bag action tasks in one editor category.
 */
namespace LuckyBag.Task
{
	using Nordatro;
	using NodeCanvas.Framework;
	using ParadoxNotion;
	using ParadoxNotion.Design;
	using UnityEngine;

	[Category("Maken/LuckyBag")]
	public abstract class LuckyBagActionTask : ActionTask
	{
	}
}
