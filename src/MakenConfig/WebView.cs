namespace MakenConfig
{
	public static class WebView
	{
		/// <summary>
		/// Help page; callers add an anchor such as "#help702".
		/// </summary>
		public static string Help = @"https://help.example/help";
	}
}
