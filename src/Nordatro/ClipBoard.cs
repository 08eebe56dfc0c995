using UnityEngine;

namespace Nordatro
{
	/// <summary>
	/// クリップボード: puts text on the system clipboard through the engine.
	/// </summary>
	public static class ClipBoard
	{
		public static void Copy(string text)
		{
			GUIUtility.systemCopyBuffer = text;
		}
	}
}
