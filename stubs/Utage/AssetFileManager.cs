// Replacement for the Utage plug-in: AssetFileManager, the engine's cache of downloaded files (nothing is cached here, so there is nothing to unload).
namespace Utage
{
	public static class AssetFileManager
	{
		public static void UnloadFileAll() { }
	}
}
