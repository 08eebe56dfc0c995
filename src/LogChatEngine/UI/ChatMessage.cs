/*
 * One chat balloon in a channel list. Setup fills the name, body, time and rank icon from a
 * Model.Message, choosing separate formats for the player's own messages, and links both drag
 * areas to the list's camera. Every frame the animator's IsShow flag follows whether either corner
 * marker reports rendering, and the face icon loads lazily: the first rendered frame queues the
 * weapon_id texture, and later frames poll the asset until it returns one. ClipMessage opens the
 * copy dialog with the whole message, and OpenStatus shows another player's status.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LogChatEngine.UI
{
    public class ChatMessage : MonoBehaviour, IMessage
    {
        private const string PlayerNameFormat = "<color=#396900>[{0}]</color><color=#2a2a2a>{1}</color>";
        /// <summary>
        /// The two name formats differ only by a space between the bracketed title and the name;
        /// own messages have none.
        /// </summary>
        private const string OtherNameFormat  = "<color=#396900>[{0}]</color> <color=#2a2a2a>{1}</color>";
        
        private const string PlayerBodyFormat = "<color=#212105>{0}</color>";
        private const string OtherBodyFormat  = "<color=#333311>{0}</color>";
        
        private const string TimeFormat       = "MM/dd HH:mm";
        
        [SerializeField] private WillRender   renderLT;
        [SerializeField] private WillRender   renderRB;
        [SerializeField] private Animator     animator;
        [SerializeField] private UIDragCamera faceDrag;
        [SerializeField] private UIDragCamera balloonDrag;
        [SerializeField] private CanvasGroup  canvasGroup;
        [SerializeField] private RawImage     faceIcon;
        [SerializeField] private Text         nameText;
        [SerializeField] private Text         messageText;
        [SerializeField] private Text         timeText;
        [SerializeField] private Image        rankIcon;
        [SerializeField] private LayoutElement rankSize;
        
        private Model.Message message;
        
        private bool loadTexture;
        private bool isMine;
        private bool isShow;
        
        private LTDescr tween;

        private bool IsRender { get { return renderLT.IsRender || renderRB.IsRender; } }

        public void Setup(Model.Message data, UIDraggableCamera camera)
        {
            message = data;

            // The comparison ignores case, so "mine" also matches; a null message_type compares
            // unequal and counts as another player's message.
            isMine = string.Compare(message.message_type, "Mine", true) == 0;
            
            DateTime time = DateTimeExtensions.unixEpoch;

            faceIcon.enabled = false;

            loadTexture = false;
            
            nameText.text    = string.Format(isMine ? PlayerNameFormat : OtherNameFormat, data.title_name, data.name);
            messageText.text = string.Format(isMine ? PlayerBodyFormat : OtherBodyFormat, data.body);
            // created_time is added as seconds to DateTimeExtensions.unixEpoch and converted to
            // local time before formatting.
            timeText.text    = time.AddSeconds(data.created_time).ToLocalTime().ToString(TimeFormat);
            
            Sprite rank = Nordatro.UI.IconAtlas.RankIcon(data.pvp_class_id);
            
            // A missing rank sprite hides the icon; otherwise it is sized to 70% of the sprite
            // rect, so a 40×20 sprite gets a 28×14 layout size.
            if (rank == null)
            {
                rankIcon.gameObject.SetActive(false);
            }
            else
            {
                rankIcon.gameObject.SetActive(true);
                
                rankIcon.sprite      = rank;
                rankSize.preferredWidth  = rank.rect.width  * 0.7f;
                rankSize.preferredHeight = rank.rect.height * 0.7f;
            }
            
            faceDrag.draggableCamera    = camera;
            balloonDrag.draggableCamera = camera;
        }

        public void ClipMessage()
        {
            ChatManager.Front.ClipConfirm.Show(message);
        }

        public void OpenStatus()
        {
            // Tapping your own balloon does nothing.
            if (!isMine)
                Nordatro.SingletonMonoBehaviour<StatusEngine.StatusSceneManager>.TryAction(
                    status => status.StartOtherStatus(message.user_id));
        }

        private void Update()
        {
            // The animator is only written when the flag actually changes.
            if (IsRender != animator.GetBool("IsShow"))
                animator.SetBool("IsShow", IsRender);

            SetFace();
        }

        private void SetFace()
        {
            // Once a texture has been shown, the icon is never touched again.
            if (faceIcon.enabled)
                return;
            
            // After the load is queued, each frame asks for the texture again; the icon stays
            // hidden until a non-null texture arrives.
            if (loadTexture)
            { 
                faceIcon.texture = ChatManager.Asset.GetTexture(message.weapon_id);
                faceIcon.enabled = faceIcon.texture != null;
            }
            
            else 
            if (IsRender)
            {
                loadTexture = true;
                
                ChatManager.Asset.LoadQueue(message.weapon_id);
            }
        }

        public void ObjectDestroy()
        {
            Destroy(gameObject);
        }
    }
}
