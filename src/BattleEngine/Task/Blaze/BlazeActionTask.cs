/*
 * Base type for the blaze tasks; it only sets their editor category.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	[Category("BattleEngine/Blaze")]
	public class BlazeActionTask : ActionTask
	{
	}
}
