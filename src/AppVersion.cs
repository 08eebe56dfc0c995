using System;

/// <summary>
/// アプリのバージョン
/// </summary>
public static class AppVersion
{
	/// <summary>
	/// The version sent to CheckVersion and shown on the title screen.
	/// </summary>
	public const string VersionName = "1.0.0";

	/// <summary>
	/// Time between two version checks on the server.
	/// </summary>
	static readonly TimeSpan CheckInterval = TimeSpan.FromHours(1);

	static DateTime checkedAt = DateTime.MinValue;

	/// <summary>
	/// True until the first check of the run, then again once CheckInterval has passed.
	/// </summary>
	public static bool IsVersionCheck
	{
		get { return CheckInterval <= DateTime.Now - checkedAt; }
	}

	public static void VersionChecked()
	{
		checkedAt = DateTime.Now;
	}
}
