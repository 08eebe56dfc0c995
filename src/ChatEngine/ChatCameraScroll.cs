/*
 * Builds and lays out the message rows of one scrolling chat list. ShowMessages and ShowMessage
 * append one row per message and index it by message_gid; each row is instantiated from the prefab
 * the chat scene registers for that message type. They then start a short delayed relayout that
 * repositions the table, resizes the window collider and passes the new window and content sizes
 * to the scrollbar. CleanUp and Destroy remove the rows.
 */
namespace ChatEngine
{
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using UnityEngine;
    using Model;

    public class ChatCameraScroll : MonoBehaviour
    {
        [SerializeField]
        private UITable uiTable;
        [SerializeField]
        private UIWidget window;
        [SerializeField]
        private UIViewport uiViewport;
        [SerializeField]
        private ChatScrollbar scrollbar;
        [SerializeField]
        private UIDraggableCamera draggableCamera;

        /// <summary>
        /// Rows by message_gid; AppendMessage uses this to ignore a message that was already added.
        /// </summary>
        public Dictionary<string, GameObject> MessageObjects = new Dictionary<string, GameObject>();

        public Area Area { get; private set; }

        public void SetSize(Vector2 size)
        {
            window.SetRect(0, 0, size.x, size.y);
            window.transform.localPosition = Vector3.zero;
            // The window is centred on this object and the table starts at its top edge: for a
            // size of 640 by 960, the table sits at y = 480.
            uiTable.transform.localPosition = new Vector3(0f, size.y / 2f, 0f);
        }

        public void SetCamera(Camera camera)
        {
            uiViewport.sourceCamera = camera;
        }

        private IEnumerator Reposition()
        {
            // Waits a tenth of a second before the relayout; each show call starts its own
            // coroutine, so several calls in a row each schedule a relayout.
            yield return new WaitForSeconds(0.1f);

            uiTable.Reposition();
            window.ResizeCollider();

            UpdateScrollbar();
        }

        public void ShowMessages(MessageList messageList)
        {
            Area = messageList.area;

            // Sorted by created_time ascending, so older messages are added to the table first.
            var messages = messageList.messages.OrderBy(m => m.created_time).ToArray();
            foreach (var message in messages)
            {
                AppendMessage(message);
            }

            StartCoroutine(Reposition());
        }

        public void ShowMessage(Model.Message message)
        {
            AppendMessage(message);
            StartCoroutine(Reposition());
        }

        private void AppendMessage(Model.Message message)
        {
            // 重複check
            if (MessageObjects.ContainsKey(message.message_gid) == true)
            {
                return;
            }

            // message_type must be a Message.Type name: Enum.Parse throws on any other string, and
            // the prefab lookup throws if the scene registered no prefab for that type.
            var typeValue = (Message.Type)System.Enum.Parse(typeof(Message.Type), message.message_type);
            var prefab = Nordatro.SingletonMonoBehaviour<ChatScene>.Instance.Prefabs[typeValue];
            var messageObject = NGUITools.AddChild(uiTable.gameObject, prefab);
            messageObject.SetActive(true);

            messageObject.GetComponent<Message>().SetMessage(message);
            messageObject.GetComponent<Message>().SetDraggableCamera(draggableCamera);

            // 格納
            MessageObjects[message.message_gid] = messageObject;
        }

        public void CleanUp()
        {
            // Destroys the rows but leaves MessageObjects filled, so messages with those gids are
            // still skipped by AppendMessage until Destroy is called.
            foreach (Transform child in uiTable.GetChildList())
            {
                Destroy(child.gameObject);
            }
        }

        public void Destroy()
        {
            foreach (Transform child in this.uiTable.gameObject.transform)
            {
                Destroy(child.gameObject);
            }
            MessageObjects.Clear();
        }

        private void UpdateScrollbar()
        {
            // Uses world-space bounds, so the scrollbar gets the heights and the content's bottom
            // edge in the same units as the scroll camera's position.
            var windowBounds = NGUIMath.CalculateAbsoluteWidgetBounds(window.transform);
            var contentBounds = NGUIMath.CalculateAbsoluteWidgetBounds(uiTable.transform);

            scrollbar.UpdateSize(
                windowBounds.size.y,
                contentBounds.size.y,
                contentBounds.min.y
            );
        }
    }
}
