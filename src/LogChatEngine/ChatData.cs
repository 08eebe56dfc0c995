using System;
using System.Collections.Generic;

using Model;

namespace LogChatEngine {

	/// <summary>
	/// チャットデータ.
	/// </summary>
	public class ChatData {
		
		//メッセージ一覧.
		private Dictionary<ChatType, MessageData> messages = new Dictionary<ChatType, MessageData>();

		/// <summary>
		/// 更新データ追加.
		/// </summary>
		/// <param name="type">メッセージ種別.</param>
		/// <param name="list">メッセージ一覧.</param>
		/// <param name="time">更新時間.</param>
		public void AddMessage(ChatType type, MessageList list, int time) {
			
			var data = GetMessageData(type);

			data.time = time;

			// Drops stored messages whose gid arrives again, so a resent message replaces the old
			// one.
			data.list.RemoveAll(old =>
				list.messages.AnyData(mes =>
					mes.message_gid == old.message_gid
				)
			);

			data.list.AddRange(list.messages);

			// Newest first by created_time.
			data.list.Sort((a, b) => {
				return b.created_time.CompareTo(a.created_time);
            });
		}

		/// <summary>
		/// 次のメッセージ受信時間を取得.
		/// </summary>
		/// <returns>メッセージ受信時間</returns>
		/// <param name="type">メッセージ種別</param>
		public int FetchTime(ChatType type) {
			
			return GetMessageData(type).time;
		}

		/// <summary>
		/// メッセージを取得する.
		/// </summary>
		/// <returns>メッセージ</returns>
		/// <param name="type">メッセージ種別</param>
		public IList<Message> GetMessages(ChatType type) {

			return GetMessageData(type).list;
		}

		/// <summary>
		/// 指定のメッセージをクリアする.
		/// </summary>
		/// <param name="type">メッセージ種別</param>
		public void ClearMessage(ChatType type) {

			var data = GetMessageData(type);

			// time 0 is also the value a new channel starts with.
			data.time = 0;
			data.list.Clear();
		}

		/// <summary>
		/// メッセージデータの取得.
		/// </summary>
		/// <returns>The message data.</returns>
		/// <param name="type">Type.</param>
		private MessageData GetMessageData(ChatType type) {

			MessageData data;

			// Unknown types get an empty entry on first access, so reads never return null.
			if (!messages.TryGetValue(type, out data)) {

				data = new MessageData();
				data.list = new List<Message>();
				data.time = 0;
				
				messages.Add(type, data);
			}

			return data;
		}
	}
}
