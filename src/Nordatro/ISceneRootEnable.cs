/*
 * Scene root that reports readiness, begins loading and switches itself on or off.
 */
namespace Nordatro
{
	public interface ISceneRootEnable
	{
		bool IsReady { get; }
		void LoadStart();
		void SetEnable(bool value);
	}
}
