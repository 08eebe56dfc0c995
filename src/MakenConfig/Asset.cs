/*
 * Holds the server roots, Android path segments, file extensions and download list names used to
 * reach asset packages. URL starts at the release root, and Directory starts at an "assets" folder
 * under Application.persistentDataPath. Both are mutable static fields that other code can
 * reassign.
 */
namespace MakenConfig
{
    using System.IO;
    using UnityEngine;

    public static class Asset
    {
        public const string DevelopURL = "http://develop-asset.example";
        public const string StagingURL = "http://staging.example";
        public const string ReleaseURL = "http://release-asset.example";

        public const string RootPath = "/package/android/";
        public const string VersionPath = "/version/android/";
        public const string ScenarioPath = "/scenario/android/";
        public const string DownloadListPath = "/download_list/";

        public const string BundleExtension = ".dat";
        public const string CompressionExtension = ".cmp";

        public const string DownloadList1 = "download_list_1";
        public const string DownloadList2 = "download_list_2";
        public const string DownloadList3 = "download_list_3";
        public const string DownloadList4 = "download_list_4";

        public static string URL = Asset.ReleaseURL;
        /// <summary>
        /// Path.Combine inserts the platform's separator between persistentDataPath and "assets".
        /// </summary>
        public static string Directory = Path.Combine( Application.persistentDataPath, "assets");
    }
}
