/*
 * Reads device and app facts from Android through Unity's JNI wrappers: API level, target SDK,
 * external storage state, permission grants and app directory paths. Most lookups go through
 * processActivity, which fetches UnityPlayer.currentActivity, passes it to a callback and disposes
 * it afterward. getPath builds on processActivity to turn a returned java.io.File into an absolute
 * path string. After the first successful query each result is cached in a static field, with 0 or
 * null meaning "not fetched yet". The storage getters combine apiLevel, getExternalStorageState
 * and checkSelfPermission.
 */
using System;
using UnityEngine;

public static class AndroidUtil
{
	
	private const int VERSION_CODE_K = 19;

	
	private const int VERSION_CODE_M = 23;

	
	private const int PERMISSION_GRANTED = 0;

	
	private static string _internalFilesPath;

	
	private static string _internalCachePath;

	
	/// <summary>
	/// Left null while writeableExternalStorage is false, so the getter retries the lookup on later
	/// reads.
	/// </summary>
	private static string _externalFilesPath;

	
	private static string _externalCachePath;

	
	/// <summary>
	/// Zero marks "not queried". A queried value is a positive API level, so the JNI query runs
	/// only once.
	/// </summary>
	private static int _apiLevel;

	
	private static int _targetSdkVersion;

	
	public static int apiLevel
	{
		get
		{
			if (AndroidUtil._apiLevel == 0)
			{
				// Build.VERSION is a nested Java class, so its JNI name uses $. The using block
				// releases the class reference.
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.os.Build$VERSION"))
				{
					AndroidUtil._apiLevel = androidJavaClass.GetStatic<int>("SDK_INT");
				}
			}
			return AndroidUtil._apiLevel;
		}
	}

	
	public static int targetSdkVersion
	{
		get
		{
			if (AndroidUtil._targetSdkVersion == 0)
			{
				// The callback runs synchronously, so the field is set before the return below.
				AndroidUtil.processActivity(delegate(AndroidJavaObject activity)
				{
					using (AndroidJavaObject androidJavaObject = activity.Call<AndroidJavaObject>("getApplicationInfo", new object[0]))
					{
						AndroidUtil._targetSdkVersion = androidJavaObject.Get<int>("targetSdkVersion");
					}
				});
			}
			return AndroidUtil._targetSdkVersion;
		}
	}

	
	public static bool writeableExternalStorage
	{
		get
		{
			bool result;
			// From API 19 on, this returns true without checking mount state or permission. Below
			// 19, the storage must be "mounted" and the write permission granted; for example, API
			// 18 with state mounted_ro gives false.
			if (AndroidUtil.apiLevel >= 19)
			{
				result = true;
			}
			else if (AndroidUtil.getExternalStorageState() != "mounted")
			{
				result = false;
			}
			else if (AndroidUtil.checkSelfPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE))
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
	}

	
	public static bool readableExternalStorage
	{
		get
		{
			bool result;
			if (AndroidUtil.apiLevel >= 19)
			{
				result = true;
			}
			else
			{
				string externalStorageState = AndroidUtil.getExternalStorageState();
				// Below API 19, both "mounted" and "mounted_ro" count as readable. Any other
				// state, such as "removed", gives false before the permission check runs.
				if (!(externalStorageState == "mounted") && !(externalStorageState == "mounted_ro"))
				{
					result = false;
				}
				else if (AndroidUtil.checkSelfPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE))
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			return result;
		}
	}

	
	public static string internalFilesPath
	{
		get
		{
			if (AndroidUtil._internalFilesPath == null)
			{
				AndroidUtil._internalFilesPath = AndroidUtil.getPath((AndroidJavaObject activity) => activity.Call<AndroidJavaObject>("getFilesDir", new object[0]));
			}
			return AndroidUtil._internalFilesPath;
		}
	}

	
	public static string internalCachePath
	{
		get
		{
			if (AndroidUtil._internalCachePath == null)
			{
				AndroidUtil._internalCachePath = AndroidUtil.getPath((AndroidJavaObject activity) => activity.Call<AndroidJavaObject>("getCacheDir", new object[0]));
			}
			return AndroidUtil._internalCachePath;
		}
	}

	
	public static string externalFilesPath
	{
		get
		{
			// Looked up only when external storage is writable. Otherwise the getter returns null,
			// or a path cached on an earlier read.
			if (AndroidUtil._externalFilesPath == null && AndroidUtil.writeableExternalStorage)
			{
				// A null type argument asks getExternalFilesDir for the root of the app's external
				// files directory, not a typed subdirectory.
				AndroidUtil._externalFilesPath = AndroidUtil.getPath((AndroidJavaObject activity) => activity.Call<AndroidJavaObject>("getExternalFilesDir", new object[]
				{
					null
				}));
			}
			return AndroidUtil._externalFilesPath;
		}
	}

	
	public static string externalCachePath
	{
		get
		{
			if (AndroidUtil._externalCachePath == null && AndroidUtil.writeableExternalStorage)
			{
				AndroidUtil._externalCachePath = AndroidUtil.getPath((AndroidJavaObject activity) => activity.Call<AndroidJavaObject>("getExternalCacheDir", new object[0]));
			}
			return AndroidUtil._externalCachePath;
		}
	}

	
	public static bool checkSelfPermission(AndroidPermission permission)
	{
		// Prefixes the enum member's name, so WRITE_EXTERNAL_STORAGE becomes
		// android.permission.WRITE_EXTERNAL_STORAGE.
		return AndroidUtil.checkSelfPermission("android.permission." + permission.ToString());
	}

	
	public static bool checkSelfPermission(string permission)
	{
		bool result = false;
		// On API 23 and above this asks the activity's checkSelfPermission. Older levels ask the
		// PackageManager about this app's bundle identifier. Both return 0 when granted, which
		// maps to true.
		if (AndroidUtil.apiLevel >= 23)
		{
			AndroidUtil.processActivity(delegate(AndroidJavaObject activity)
			{
				result = (activity.Call<int>("checkSelfPermission", new object[]
				{
					permission
				}) == 0);
			});
		}
		else
		{
			AndroidUtil.processActivity(delegate(AndroidJavaObject activity)
			{
				using (AndroidJavaObject androidJavaObject = activity.Call<AndroidJavaObject>("getPackageManager", new object[0]))
				{
					result = (androidJavaObject.Call<int>("checkPermission", new object[]
					{
						permission,
						Application.bundleIdentifier
					}) == 0);
				}
			});
		}
		return result;
	}

	
	public static string getExternalStorageState()
	{
		string result;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.os.Environment"))
		{
			result = androidJavaClass.CallStatic<string>("getExternalStorageState", new object[0]);
		}
		return result;
	}

	
	private static void processActivity(Action<AndroidJavaObject> func)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			// Both wrappers are disposed after func returns, so a callback must not keep the
			// activity object.
			using (AndroidJavaObject @static = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				func(@static);
			}
		}
	}

	
	private static string getPath(Func<AndroidJavaObject, AndroidJavaObject> func)
	{
		string path = null;
		AndroidUtil.processActivity(delegate(AndroidJavaObject activity)
		{
			using (AndroidJavaObject androidJavaObject = func(activity))
			{
				// A null File, as when a directory is unavailable, leaves path null, which the
				// getters treat as not yet cached.
				if (androidJavaObject != null)
				{
					path = androidJavaObject.Call<string>("getAbsolutePath", new object[0]);
				}
			}
		});
		return path;
	}
}
