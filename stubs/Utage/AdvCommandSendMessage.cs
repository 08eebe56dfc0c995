// Replacement for the Utage plug-in: AdvCommandSendMessage, a scenario command that calls OnDoCommand on a game object with its arguments.
namespace Utage
{
	public class AdvCommandSendMessage
	{
		public string Name { get; private set; }
		public string Arg2 { get; private set; }
		public string Arg3 { get; private set; }
		public string Arg4 { get; private set; }
		public string Arg5 { get; private set; }
		public string Text { get; private set; }
		public string VoiceFile { get; private set; }

		public AdvCommandSendMessage(string name, string arg2 = "", string arg3 = "", string arg4 = "", string arg5 = "", string text = "", string voiceFile = "")
		{
			Name = name;
			Arg2 = arg2;
			Arg3 = arg3;
			Arg4 = arg4;
			Arg5 = arg5;
			Text = text;
			VoiceFile = voiceFile;
		}
	}
}
