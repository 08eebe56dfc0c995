// Stands in for BestHTTP's update hook: a hidden component whose Update hands finished requests to their callbacks on the frame loop.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
	class HTTPDispatcher : MonoBehaviour
	{
		static readonly ConcurrentQueue<Action> finished = new ConcurrentQueue<Action>();
		static HTTPDispatcher instance;

		/// <summary>Creates the hidden object on first use (and again if a scene change took it).</summary>
		internal static void Ensure()
		{
			if (instance != null) return;
			var go = new GameObject("~BestHTTP");
			instance = go.AddComponent<HTTPDispatcher>();
			DontDestroyOnLoad(go);
		}

		internal static void Enqueue(Action action)
		{
			finished.Enqueue(action);
		}

		void Update()
		{
			Action action;
			while (finished.TryDequeue(out action))
			{
				try { action(); }
				catch (Exception ex) { Debug.LogException(ex); }
			}
		}
	}
}
