/*
 * On click, opens another user's status for the message's user id, only when a status scene
 * manager exists and a message is assigned.
 */
using UnityEngine;
using Model;
using Nordatro;
using StatusEngine;

namespace ChatEngine
{
    public class ShowStatusAction : MonoBehaviour
    {
        [SerializeField]
        Message message;

        void OnClick()
        {
            // The returned instance serves both as the existence check in the condition below and
            // as the object whose method is called.
            var status = SingletonMonoBehaviour<StatusSceneManager>.DoesInstanceExist();
            if(status && message != null)
            {
                status.StartOtherStatus((int)message.MessageData.user_id);
            }
        }
    }
}
