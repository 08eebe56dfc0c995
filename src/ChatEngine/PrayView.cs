/*
 * Shows link messages together with one row per linked user, and lets the player reply to a
 * message. Show first opens the link tutorial popup when a scene front exists, then fetches and
 * disables the form. A reply takes three steps. The input popup collects the text. Its callback
 * hides it and opens the confirm popup. Confirming sends the text to the message's author with the
 * message id. PostFinished acts on the reply.
 */
using UnityEngine;
using System;
using BattleEngine;
using Model;
using System.Collections.Generic;

namespace ChatEngine
{
	public class PrayView : ViewBase
	{
		[SerializeField] MentionInputPopup mentionInputPopup;
		[SerializeField] MentionConfirmPopup mentionConfirmPopup;
		[SerializeField] PostMessageResultPopup mentionResultPopup;

		[SerializeField] UIScrollView uiScrollView;
		[SerializeField] UIGrid uiGrid;
		[SerializeField] Prefab linkedUserPrefab;
		[SerializeField] GameObject noLink;


		/// <summary>
		/// Users who already have a row, by user id. A later fetch with the same id is skipped, so
		/// a row keeps the data from its first fetch.
		/// </summary>
		Dictionary <int, Model.LinkedUser>  linkedUsers = new Dictionary<int, Model.LinkedUser>();

		public override void Show()
		{
			// A Unity object converts to false when missing or destroyed, so the tutorial is
			// simply skipped without a scene front.
			var front = BattleEngine.SingletonMonoBehaviour<Nordatro.SceneFront>.Instance;
			if (front)
			{
				front.PopupTutorial.Show(Nordatro.PopupTutorial.Type.tutorial_popup_link);
			}
			base.Show();
			SingletonMonoBehaviour<ChatScene>.Instance.Form.Disable("text_log_3");
		}

		protected override void FetchMessages()
		{
			ApiCall.GetLinkMessages(lastFetchTime, ShowMessages);
			lastFetchTime = DateTimeExtensions.UnixTime(DateTime.Now);
		}

		void ShowMessages(MessageList messageList)
		{

			cameraScroll.ShowMessages(messageList);
			// リンク状況のGUIを作る
			if (messageList.linked_users.Length > 0)
			{
				// noLink is only ever hidden in this class, so once any link appears it stays
				// hidden.
				noLink.SetActive(false);
			}
			foreach (var x in messageList.linked_users)
			{

				if (linkedUsers.ContainsKey(x.user_id))
				{
					continue;

				}
				linkedUsers[x.user_id] = x;
				// The clone is placed at the grid origin at unit scale. It is wired to the scroll
				// view so that dragging a row scrolls the list, then filled from the user's data.
				// Reposition below lays the grid out.
				var obj = linkedUserPrefab.CloneAsChildren(uiGrid.transform, CloneMode.FollowParent);
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				obj.SetActive(true);
				obj.GetComponent<UIDragScrollView>().scrollView = uiScrollView;
				obj.GetComponent<LinkedUser>().Setup(x);
			}
			uiGrid.Reposition();
			uiScrollView.ResetPosition();
			reloadInterval = messageList.reload_interval;
		}

		public override void ShowMentionInputPopup(Model.Message message)
		{
			mentionInputPopup.Show("ありがと！入力", message, delegate()
				{
					// The text is read before Hide, and the message is carried on so the confirm
					// step knows whom to answer.
					var text = mentionInputPopup.GetInputMessage();
					mentionInputPopup.Hide();
					ShowMentionConfirmPopup(message, text);
				}
			);
		}

		public override void ShowMentionConfirmPopup(Model.Message message, string messageText)
		{
			mentionConfirmPopup.Show("ありがと！送信確認", messageText, message, delegate()
				{
					SendMention(message, messageText);
				}
			);
		}

		void SendMention(Model.Message message, string messageText)
		{
			ApiCall.SendMention(message.user_id, messageText, message.id, PostFinished);
		}

		void PostFinished(PostMessageResult result)
		{
			// Only an exactly empty error_reason is success, and only then is the input cleared.
			// Otherwise the warning shows and the confirm popup stays open.
			if (result.error_reason == string.Empty)
			{
				mentionConfirmPopup.Hide();
				mentionResultPopup.Show("ありがと！送信完了");
				cameraScroll.ShowMessage(result.message);
				mentionInputPopup.ClearInput();
			}

			else
			{
				Nordatro.SceneFront.TryShowConfirm("不適切と思われる内容を検知しました", delegate
					{
					});
			}
		}
	}
}
