/*
 * Runs queued actions one at a time on a single background thread, using a fixed ring buffer of 32
 * slots. Producers write at putIndex and wake the worker through getSignal, while the worker reads
 * at getIndex and sets putSignal when a full buffer frees a slot. The shared count is changed only
 * through Interlocked. An exception from an action is logged and the loop goes on.
 */
using UnityEngine;
using System;
using System.Threading;

namespace Nordatro
{
  public class ThreadAction
  {
    private Thread thread;

    /// <summary>
    /// Ring buffer of pending actions; putIndex and getIndex wrap to 0 at taskSize.
    /// </summary>
    private Action[] tasks;
    private int taskSize;

    private int putIndex;
    private int getIndex;
    /// <summary>
    /// Number of queued actions, from 0 to taskSize.
    /// </summary>
    private int counter;

    private AutoResetEvent getSignal;
    private AutoResetEvent putSignal;

    private Semaphore m_semaphore;

    private ThreadAction(int queueSize)
    {
      this.taskSize = queueSize;
      putIndex = getIndex = 0;
      counter = 0;
      getSignal = new AutoResetEvent(false);
      putSignal = new AutoResetEvent(false);

      tasks = new Action[taskSize];
      thread = new Thread(ThreadFunc);
      // Background, so the thread does not keep the process alive on exit.
      thread.IsBackground = true;
      thread.Start();
    }

    #region シングルトン
    private static ThreadAction _instance = null;
    public static ThreadAction Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = new ThreadAction(32);
        }
        return _instance;
      }
    }
    #endregion

    public static void Enqueue(Action action)
    {
      Instance.EnqueueTask(action);
    }
    void EnqueueTask(Action action)
    {
      // The loop rechecks the count after each wake, since the event may be set with the buffer
      // still full.
      while (counter == taskSize)
      {
        putSignal.WaitOne();
      }
      tasks[putIndex] = action;
      if (++putIndex == taskSize)
      {
        putIndex = 0;
      }
      // The count after the increment is positive, so the worker is signalled after every enqueue.
      if (0 < Interlocked.Increment(ref counter))
      {
        getSignal.Set();
      }
    }

    void ThreadFunc()
    {
      while (true)
      {
        while (counter == 0)
        {
          getSignal.WaitOne();
        }
        Action action = tasks[getIndex];
        if (++getIndex == taskSize)
        {
          getIndex = 0;
        }
        // Decrement reaching taskSize - 1 (for example 32 to 31) means the buffer was full and a
        // producer may be blocked.
        if (Interlocked.Decrement(ref counter) == (taskSize - 1))
        {
          putSignal.Set();
        }
        // The action runs after its slot is released, so a long action does not hold the slot.
        try
        {
          action();
        }
        catch (Exception e)
        {
          Debug.LogException(e);
        }
      }
    }


  }
}
