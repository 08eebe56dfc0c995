/*
 * Displays one chat message row. Setup fills the text, the local timestamp, the rank icon and the
 * face texture from a Model.Message, and Update keeps calling SetFace until the face texture is
 * there. When the texture is not cached at setup, SetFace queues a load on the first frame, then
 * polls ChatManager.Asset on each later frame and fades the icon in. The fade tween is kept alive
 * for reuse and is killed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace LogChatEngine.UI
{
	public class LookMessage : MonoBehaviour, IMessage 
	{
		const string TimeFormat = "MM/dd HH:mm";
		[SerializeField] RectTransform uiRect;
		[SerializeField] RawImage faceIcon;
		[SerializeField] Text messageText;
		[SerializeField] Text titleText;
		[SerializeField] Text timeText;
		[SerializeField] Image rankIcon;
		[SerializeField] LayoutElement rankSize;

		Model.Message message;
		Tween faceTween;
		bool loadTexture;

		//------------------------

		public void Setup(Model.Message data)
		{
			this.message = data;
			// created_time is in Unix seconds; it is shown in local time as month/day hour:minute.
			var time = DateTimeExtensions.unixEpoch.AddSeconds(data.created_time).ToLocalTime();
			messageText.text = data.body;
			titleText.text = "[" + data.title_name + "]";
			timeText.text = time.ToString(TimeFormat);

			faceIcon.texture = ChatManager.Asset.GetTexture(message.WeaponId());
			faceIcon.enabled = faceIcon.texture != null;
			// Reset here so that a row reused for a new message queues its own load instead of
			// only polling.
			loadTexture = false;

			var classIcon = Nordatro.UI.IconAtlas.RankIcon(data.pvp_class_id);
			if(classIcon == null) {
				rankIcon.gameObject.SetActive(false);
			} else {
				rankIcon.gameObject.SetActive(true);
				rankIcon.sprite = classIcon;
				// The rank icon is laid out at 70% of its sprite size, so a 40×40 sprite gets a
				// 28×28 layout.
				rankSize.preferredWidth = classIcon.rect.width * 0.7f;
				rankSize.preferredHeight = classIcon.rect.height * 0.7f;
			}
		}

		//------------------------

		public void Setup(Model.Message data, UIDraggableCamera camera)
		{
			// This two-argument form is the one MessageFilter.GetListItem calls, and it passes
			// null for the camera.
			Setup(data);
		}

		public void ObjectDestroy()
		{
			Destroy(gameObject);
		}

		//------------------------

		public void ClipMessage()
		{
			ChatManager.Front.ClipConfirm.Show(message);
		}

        //------------------------

        public void OpenStatus()
		{
			PlayerStatus.Manager.Show(message.user_id);			
		}

		//------------------------

		void Update()
		{
			SetFace();
		}

		//------------------------

		void SetFace()
		{
			if(faceIcon.enabled) return;

			if(loadTexture) {
				faceIcon.texture = ChatManager.Asset.GetTexture(message.WeaponId());
				faceIcon.enabled = faceIcon.texture != null;
				faceIcon.color = new Color(1f, 1f, 1f, 0f);
				if(faceTween == null) {
					faceTween = faceIcon.DOFade(1f, 0.3f).SetAutoKill(false);
				} else {
					faceTween.Restart();
				}
			} else {
				loadTexture = true;
				ChatManager.Asset.LoadQueue(message.WeaponId());
			}
		}

		//------------------------

		void OnDestroy()
		{
			if(faceTween != null) {
				faceTween.Kill();
				faceTween = null;
			}
		}
	}
}
