/*
 * Common base for the mini-mission actions that puts them in one category of the node editor.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace MiniMission.Task
{
	[Category("Maken/MiniMission")]
	public class MiniMissionActionTask : ActionTask
	{
	}
}
