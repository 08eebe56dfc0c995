namespace MakenConfig
{
    public static class Api
    {
        public const string DevelopURL = "http://develop-api.example";
        public const string StagingURL = "http://staging-api.example";
        public const string ReleaseURL = "http://release-api.example";

        /// <summary>
        /// Root of every ApiCall route. Mutable, unlike the constants above: it defaults to the
        /// release server and the host can point it at another server at runtime.
        /// </summary>
        public static string URL = Api.ReleaseURL;
    }
}
