/*
 * Base for scene actions. It caches the SceneManager found on the owner system's agent at init and
 * switches which scene root is enabled.
 */
using LegacyNodeCanvas;

namespace Nordatro
{
	/// <summary>
	/// シーンアクション タスク：シーンNCアクション
	/// </summary>
	[Category("SceneManager")]
	public abstract class SceneActionTask : ActionTask
	{
		private SceneManager _manager = null;

		public SceneManager Manager{get{return _manager;}}

		/// <summary>
		/// Needs OnInit to have run first. It disables the previous scene, if there is one, then
		/// records and enables the new one; passing the current scene changes nothing.
		/// </summary>
		public void SwitchScene(ISceneRootEnable scene)
		{
			if(_manager.LastScene==scene)
			{
				return;
			}

			if(_manager.LastScene!=null)	_manager.LastScene.SetEnable(false);

			_manager.LastScene = scene;
			_manager.LastScene.SetEnable(true);
		}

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
