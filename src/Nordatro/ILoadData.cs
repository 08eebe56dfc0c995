/*
 * Read-only view of one item being loaded: its name, version and progress.
 */
namespace Nordatro
{
	public interface ILoadData
	{
		string name { get; }
		int version { get; }
		float progress { get; }
	}
}
