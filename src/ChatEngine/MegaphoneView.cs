/*
 * Shows the shout messages, which are not tied to an area, in the shared scroll. It takes the
 * reload interval from each reply and sets no labels. Posting goes confirm popup, then
 * PostShoutMessage, then PostFinished. On success that closes the popup, shows the done popup,
 * appends the message and clears the form. Otherwise it only shows a warning.
 */
using UnityEngine;
using System;
using BattleEngine;
using Model;

namespace ChatEngine
{
	public class MegaphoneView : ViewBase
	{

		[SerializeField] MessageConfirmPopup confirmPopup;
		[SerializeField] PostMessageResultPopup resultPopup;

		public override void Show()
		{
			base.Show();
			SingletonMonoBehaviour<ChatScene>.Instance.Form.Enable();
		}

		// Shout（メガホンのメッセージ）をとる用
		protected override void FetchMessages()
		{
			// Passes the previous fetch time, then stores the current one for the next call.
			ApiCall.GetShoutMessages(lastFetchTime, ShowMessages);
			lastFetchTime = DateTimeExtensions.UnixTime(DateTime.Now);
		}

		void ShowMessages(MessageList messageList)
		{
			cameraScroll.ShowMessages(messageList);
			reloadInterval = messageList.reload_interval;
		}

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
			ApiCall.PostShoutMessage(message, PostFinished);
		}

		void PostFinished(PostMessageResult result)
		{
			// A null error_reason fails this test and is handled as a rejected post.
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
