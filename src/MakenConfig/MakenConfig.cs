/*
 * Compile-time string settings grouped by concern: Android key values, the store page URL and the
 * scenario names used by the tutorial.
 */
namespace MakenConfig
{
	public static class Android
	{
		public const string LicenseKey = @"YOUR_LICENSE_KEY";
		public const string TokenKey = @"YOUR_SENDER_ID";
	}

	public static class Store
	{
		public const string URL = @"market://details?id=YOUR_APP_ID";
	}

	public static class Tutorial
	{
		public const string UtageScenario1A = @"tutorial_001_a";
		public const string UtageScenario1B = @"tutorial_001_b";
		public const string UtagaScenario2 = @"tutorial_002_nolog";
		public const string UtageScenario3 = @"tutorial_003_nolog";
	}
}
