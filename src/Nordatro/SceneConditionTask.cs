/*
 * Base for scene conditions. At init it caches the SceneManager component on the owner system's
 * agent and exposes it, leaving the check itself to subclasses.
 */
using LegacyNodeCanvas;

namespace Nordatro
{
	/// <summary>
	/// シーン条件構造 タスク：シーン条件チェック
	/// </summary>
	[Category("SceneManager")]
	public abstract class SceneConditionTask : ConditionTask
	{
		private SceneManager _manager = null;

		public SceneManager Manager{get{return _manager;}}

		/// <summary>
		/// 初期セット
		/// </summary>
		protected override string OnInit()
		{
			_manager = ownerSystem.agent.GetComponent<SceneManager>();
			return null;
		}
	}
}
