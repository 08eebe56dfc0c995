namespace LogChatEngine.UI
{
	/// <summary>
	/// One message row of a chat channel.
	/// </summary>
	public interface IMessage
	{
		/// <summary>
		/// Shows data; camera is the drag camera of an NGUI channel (null in a uGUI list).
		/// </summary>
		void Setup(Model.Message data, UIDraggableCamera camera);

		/// <summary>
		/// Removes the row when the channel drops the message.
		/// </summary>
		void ObjectDestroy();
	}
}
