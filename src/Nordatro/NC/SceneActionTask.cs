/*
 * Base for scene-manager actions. OnInit fetches the SceneManager from the graph's agent, and
 * SwitchScene uses it to keep one enabled scene root by disabling LastScene before enabling the
 * new one.
 */
using ELG;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Nordatro.NC
{
    [Category("Maken/SceneManager")]
    public abstract class SceneActionTask : ActionTask
    {
        private SceneManager _manager;
        public SceneManager Manager
        {
            get
            {
                return _manager;
            }
        }

        public void SwitchScene(ISceneRootEnable scene)
        {
            // Passing the current scene again does nothing, so it is not toggled off and back on.
            if (_manager.LastScene == scene)
            {
                return;
            }

            if (_manager.LastScene != null)
            {
                _manager.LastScene.SetEnable(false);
            }

            _manager.LastScene = scene;
            _manager.LastScene.SetEnable(true);
        }

        protected override string OnInit()
        {
            _manager = ownerSystem.agent.GetComponent<SceneManager>();
            return null;
        }
    }
}
