namespace MakenConfig
{
	public static class ExternalLink
	{
		/// <summary>
		/// Comic page; set from the login data, empty while the server gives none.
		/// </summary>
		public static string Comic = string.Empty;
	}
}
