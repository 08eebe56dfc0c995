/*
 * Read-only tab for private messages. Showing it disables the form with the key "text_log_3". Each
 * fetch passes the previous fetch time and puts the reply into the shared scroll and reload
 * interval.
 */
using UnityEngine;
using System;
using BattleEngine;
using Model;

namespace ChatEngine
{
	public class NewsView : ViewBase
	{
		public override void Show()
		{
			base.Show();
			SingletonMonoBehaviour<ChatScene>.Instance.Form.Disable("text_log_3");
		}

		protected override void FetchMessages()
		{
			ApiCall.GetPrivateMessages(lastFetchTime, ShowMessages);
			lastFetchTime = DateTimeExtensions.UnixTime(DateTime.Now);
		}

		void ShowMessages(MessageList messageList)
		{
			cameraScroll.ShowMessages(messageList);
			reloadInterval = messageList.reload_interval;
		}
	}
}
