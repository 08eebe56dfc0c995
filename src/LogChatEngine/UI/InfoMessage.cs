/*
 * A notice-style balloon in a channel list, with no sender name, face or rank. Setup shows the
 * body as plain text and the creation time in local time, and links the drag area to the list's
 * camera. Every frame the animator's IsShow flag follows whether either corner marker reports
 * rendering. ClipMessage passes only the body to the copy dialog, so that dialog has no message to
 * report.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LogChatEngine.UI
{
    public class InfoMessage : MonoBehaviour, IMessage
    {
        private const string TimeFormat = "MM/dd HH:mm";
        
        [SerializeField] private WillRender     renderLT;
        [SerializeField] private WillRender     renderRB;
        [SerializeField] private Animator       animator;
        [SerializeField] private UIDragCamera   balloonDrag;
        [SerializeField] private CanvasGroup    canvasGroup;
        [SerializeField] private Text           messageText;
        [SerializeField] private Text           timeText;

        private Model.Message message;
    
        private bool         isShow;

        private LTDescr tween;

        private bool IsRender { get { return renderLT.IsRender || renderRB.IsRender; } }

        public void Setup(Model.Message data, UIDraggableCamera camera)
        {
            message = data;

            DateTime time = DateTimeExtensions.unixEpoch;

            time = time.AddSeconds(data.created_time).ToLocalTime();

            messageText.text    = data.body;
            timeText.text       = time.ToString(TimeFormat); 

            balloonDrag.draggableCamera = camera;
        }

        /// <summary>
        /// Fades the whole balloon through its canvas group, where 0 is invisible and 1 is opaque.
        /// </summary>
        public void SetAlpha(float value)
        {
            canvasGroup.alpha = value;
        }

        public void ClipMessage()
        {
            ChatManager.Front.ClipConfirm.Show(message.body);
        }

        private void Update()
        {
            if (IsRender != animator.GetBool("IsShow"))
                animator.SetBool("IsShow", IsRender);
        }

        public void ObjectDestroy()
        {
            Destroy(gameObject);
        }
    }
}
