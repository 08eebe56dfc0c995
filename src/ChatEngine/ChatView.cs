/*
 * Shows the chat for the selected area. Each fetch loads that area's messages into the shared
 * scroll. It also sets the pub and area name labels and the reload interval from the reply. A post
 * goes through the confirm popup and is sent for the same area. PostFinished then either finishes
 * the post or shows a warning.
 */
using UnityEngine;
using System;
using BattleEngine;
using Model;

namespace ChatEngine
{
	public class ChatView : ViewBase
	{

		[SerializeField] MessageConfirmPopup confirmPopup;
		[SerializeField] PostMessageResultPopup resultPopup;
		[SerializeField] UILabel pubNameLabel;
		[SerializeField] UILabel areaNameLabel;

		/// <summary>
		/// base.Show creates the scroll and starts the first fetch; only after that is the input
		/// form enabled.
		/// </summary>
		public override void Show()
		{
			base.Show();
			SingletonMonoBehaviour<ChatScene>.Instance.Form.Enable();
		}

		// このエリアのメッセージをとる用
		protected override void FetchMessages()
		{
			int selectAreaId = Nordatro.GameData.SelectArea;
			// The previous fetch time is passed before it is replaced with now, so each request
			// carries the time of the one before.
			ApiCall.GetAreaMessages(selectAreaId, lastFetchTime, ShowMessages);
			lastFetchTime = DateTimeExtensions.UnixTime(DateTime.Now);
		}

		public void ResetLastFetchTime()
		{
		}

		void ShowMessages(MessageList messageList)
		{
			cameraScroll.ShowMessages(messageList);

			pubNameLabel.text = messageList.area.pub_name;
			areaNameLabel.text = messageList.area.name;
			reloadInterval = messageList.reload_interval;
		}

		/// <summary>
		/// Nothing is sent until the player confirms; the callback captures the text as it was when
		/// the popup opened.
		/// </summary>
		public override void ShowConfirmPopup(string message)
		{
			confirmPopup.Show("送信確認", message, delegate()
				{
					PostMessage(message);
				}
			);
		}

		void CloseConfirmPopup()
		{
			confirmPopup.Hide();
		}

		void ShowResultPopup()
		{
			resultPopup.Show("送信完了");
		}

		void PostMessage(string message)
		{
			int selectAreaId = Nordatro.GameData.SelectArea;
			ApiCall.PostMessage(selectAreaId, message, true, PostFinished);
		}

		void PostFinished(PostMessageResult result)
		{
			// Success needs error_reason to be exactly empty, so null counts as failure. On
			// success the confirm popup closes, the done popup shows, the new message is appended
			// and the form is cleared. On failure only the warning appears, so the confirm popup
			// stays open and the form keeps its text.
			if (result.error_reason == string.Empty)
			{
				CloseConfirmPopup();
				ShowResultPopup();
				cameraScroll.ShowMessage(result.message);
				SingletonMonoBehaviour<ChatScene>.Instance.Form.Clear();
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
