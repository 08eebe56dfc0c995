using System.Collections.Generic;

using Model;

namespace LogChatEngine {
	/// <summary>
    /// メッセージデータ.
    /// </summary>
	public class MessageData {
		
		//更新時間.
		public int time;

		//メッセージ一覧.
		public List<Message> list;
	}
}
