/*
 * Scene task that starts loading the chat scene when executed, then checks IsReady on each update
 * and switches to the ChatScene singleton once it reports ready.
 */
using UnityEngine;
using NodeCanvas;

namespace ChatEngine
{
    using Nordatro;

    [Category("SceneManager")]
    public class ChatAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ChatScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<ChatScene>.Instance.IsReady)
            {
                SwitchScene(SingletonMonoBehaviour<ChatScene>.Instance);
            }
        }
    }
}
