using System.IO;
using UnityEngine;

namespace Nordatro
{
	/// <summary>
	/// Free space of the disk that holds the downloaded assets.
	/// </summary>
	public static class Storage
	{
		/// <summary>
		/// Free megabytes on the drive of Application.persistentDataPath; 0 when it cannot be read,
		/// which callers take as "no check".
		/// </summary>
		public static long AvailableMb
		{
			get
			{
				try
				{
					var root = Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath));
					var drive = new DriveInfo(root);
					return drive.AvailableFreeSpace / 1024 / 1024;
				}
				catch (System.Exception e)
				{
					Debug.LogWarning(e.Message);
					return 0;
				}
			}
		}
	}
}
