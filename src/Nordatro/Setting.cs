/*
 * Caps the frame rate between 30 and 60 for a positive rate; zero or below hands frame pacing back
 * to vsync.
 */
using UnityEngine;

namespace Nordatro
{
	public static class Setting
	{
		public static void SetFPS (int rate)
		{
			if (0 < rate) {
				QualitySettings.vSyncCount = 0;
				Application.targetFrameRate = Mathf.Clamp (rate, 30, 60);
			} else {
				QualitySettings.vSyncCount = 1;
				Application.targetFrameRate = -1;
			}
		}
	}
}
