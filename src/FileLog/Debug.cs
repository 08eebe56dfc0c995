using System;
using System.IO;
using UnityEngine;

namespace FileLog
{
	/// <summary>
	/// Debug.Log that also keeps the line in a log file, so a run can be read back after it ends.
	/// </summary>
	public static class Debug
	{
		public static string LogFile = Path.Combine( Application.persistentDataPath, "debug.log" );

		public static void Log( object message )
		{
			UnityEngine.Debug.Log( message );
			try {
				File.AppendAllText( LogFile, string.Format( "{0:yyyy-MM-dd HH:mm:ss} {1}\n", DateTime.Now, message ) );
			} catch( Exception ex ) {
				UnityEngine.Debug.LogException( ex );
			}
		}
	}
}
