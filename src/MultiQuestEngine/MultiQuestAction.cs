/*
 * A scene action task that starts loading the multi quest scene when it executes, then checks on
 * every update and switches to that scene once it reports ready.
 */
using Nordatro;

namespace MultiQuestEngine
{
    /// <summary>
    /// マルチクエストのアクションで使用
    /// </summary>
    [LegacyNodeCanvas.Category("SceneManager")]
    public class MultiQuestAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<MultiQuestScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<MultiQuestScene>.Instance.IsReady)
            {
                SwitchScene(SingletonMonoBehaviour<MultiQuestScene>.Instance);
            }
        }
    }
}
