/*
 * Static wrapper over Unity's Debug logging. The three Debug methods have empty bodies and drop
 * their messages. The Warning, Error and Exception overloads forward their arguments unchanged to
 * LogWarning, LogError and LogException, or to their Format forms.
 */
using UnityEngine;
using System;

/// <summary>
/// ログ出力実装
/// </summary>
public static class MakenLog
{
  /// <summary>
  /// Callers still evaluate their arguments before this empty call, so any message-building cost
  /// remains even though nothing is logged.
  /// </summary>
  public static void Debug(object message)
  {
  }

  public static void Debug(object message, UnityEngine.Object context)
  {
  }

  public static void DebugFormat(string format, params object[] args)
  {
  }

  public static void Warning(object message)
  {
    UnityEngine.Debug.LogWarning(message);
  }

  public static void Warning(object message, UnityEngine.Object context)
  {
    UnityEngine.Debug.LogWarning(message, context);
  }

  public static void WarningFormat(string format, params object[] args)
  {
    UnityEngine.Debug.LogWarningFormat(format, args);
  }

  public static void Error(object message)
  {
    UnityEngine.Debug.LogError(message);
  }

  public static void Error(object message, UnityEngine.Object context)
  {
    UnityEngine.Debug.LogError(message, context);
  }

  public static void ErrorFormat(string format, params object[] args)
  {
    UnityEngine.Debug.LogErrorFormat(format, args);
  }

  public static void Exception(Exception exception)
  {
    UnityEngine.Debug.LogException(exception);
  }

  public static void Exception(Exception exception, UnityEngine.Object context)
  {
    UnityEngine.Debug.LogException(exception, context);
  }
}
