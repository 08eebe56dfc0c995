/*
 * Holds the save keys for per-user identity values, apart from Datakey.
 */
namespace Nordatro
{
	/// <summary>
	/// Datakeyの個人別情報クラス
	/// </summary>
	public static class PersonalKey
	{
		public const string UUID = @"h97wdK5IOfq0";
        public const string UserCode = @"FZGbGfBnOSmv";
	}
}
