namespace LogChatEngine
{
    /// <summary>
    /// One outgoing chat message: its type, a send id and the text.
    /// </summary>
    public class PostMessage
    {
        public ChatType type;

        /// <summary>
        /// Id carried with the message.
        /// </summary>
        public int sendId;
        /// <summary>
        /// 送信文字列.
        /// </summary>
        public string body;
        /// <summary>
        /// Invite serial id attached to the message (0 for none).
        /// </summary>
        public int serial;
    }
}
