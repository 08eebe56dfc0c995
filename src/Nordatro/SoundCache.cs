/*
 * Holds one AudioClip with a retain count and the times of the last retain and release, so that an
 * owner can tell when the clip is unused and unload it.
 */
using UnityEngine;

namespace Nordatro
{
	public class SoundCache
	{
		public float StartTime { get; private set; }
		public float LastTime { get; private set; }
		public AudioClip AudioClip { get; private set; }


		public bool NoReference {
			get {
				return counter == 0;
			}
		}


		public int RetainCount {
			get {
				return counter;
			}
		}
		int counter;


		public SoundCache (AudioClip clip)
		{
			AudioClip = clip;
			LastTime = Time.realtimeSinceStartup;
		}


		public void Retain ()
		{
			StartTime = Time.realtimeSinceStartup;
			++counter;
		}


		public void Release ()
		{
			LastTime = Time.realtimeSinceStartup;
			// Clamped so that extra releases never push the count below zero.
			counter = Mathf.Max (0, counter - 1);
		}


		public void Unload ()
		{
			Resources.UnloadAsset (AudioClip);
			AudioClip = null;
		}
	}
}
