/*
 * Android storage paths that fall back to an empty string on failure, and exception logging that
 * leaves out socket errors.
 */
using System;
using UnityEngine;

using Asset;



public class MakenUtil : MonoBehaviour
{

  public static string persistentDataPath
  {
    get
    {
      try
      {
        // Any exception from AndroidUtil is swallowed, so callers must handle an empty path.
        return AndroidUtil.internalFilesPath;
      }
      catch
      {
        return string.Empty;
      }
    }
  }

  public static string temporaryCachePath
  {
    get
    {
      try
      {
        return AndroidUtil.internalCachePath;
      }
      catch
      {
        return string.Empty;
      }
    }
  }
  /// <summary>
  /// Exceptions that the filter matches are dropped; all others go to the Unity log.
  /// </summary>
  public static void LogException( Exception exception )
  {
    if( ProductionFilter(exception) ){
      return;
    }
    
    UnityEngine.Debug.LogException(exception);
  }
  
  /// <summary>
  /// Matches any exception with a SocketException as itself or anywhere in its inner-exception
  /// chain.
  /// </summary>
  private static bool ProductionFilter( Exception exception )
  {
    bool ignore = false;
    
    ignore |= IsException<System.Net.Sockets.SocketException>(exception);
    
    return ignore;
  }
  
  private static bool IsException<T>( System.Exception exception )
  {
    if( exception is T ) return true;
    
    // Walks the inner-exception chain until it finds a match or reaches null.
    for( var inner=exception.InnerException; inner!=null; inner=inner.InnerException ){
      if( inner is T ) return true;
    }
    
    return false;
  
  }
}
