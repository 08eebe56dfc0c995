/*
 * Tracks the note scene's load, ready and enable flags for the scene root interface.
 */
using UnityEngine;
using Nordatro;

namespace Note
{
	public class NoteScene : MonoBehaviour, ISceneRootEnable
	{
		[SerializeField] private bool isLoad;
		[SerializeField] private bool isReady;
		[SerializeField] private bool isEnable;

		public bool IsLoad { get { return isLoad; } }
		public bool IsReady { get { return isReady; } }
		public bool IsEnable { get { return isEnable; } }

		/// <summary>
		/// LoadStart must precede LoadFinish; it marks loading begun and clears ready until
		/// LoadFinish sets it.
		/// </summary>
		public void LoadStart()
		{
			isLoad = true;
			isReady = false;
		}

		public void LoadFinish()
		{
			isReady = true;
		}

		public void SetEnable(bool value)
		{
			isEnable = value;
			// Disabling also clears load and ready, so a later enable needs a fresh load.
			if (value == false)
			{
				isLoad = false;
				isReady = false;
			}
		}
	}
}
