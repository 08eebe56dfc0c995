/*
 * Placeholder debug hooks: both the setup and the result report do nothing.
 */
namespace BattleEngine
{
	using static BattleEngine.Task.Result.ActionApi;
	public class BattleDebug
	{
		public static void Setup()
		{
			// nop
		}
		
		public static void Result(ResultType type)
		{
			// nop
		}
	}
}
