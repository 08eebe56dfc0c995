/*
 * Process-wide boolean flags kept as shared static state for menu screens, marking loads, setups
 * and finished steps; each starts false until other code sets it, and nothing here resets them.
 */
namespace Menu
{
	public static class FlagManager
	{
		public static bool IsUserDeckLoaded;	
		public static bool IsSetupUserItems;
		public static bool IsUserWeaponLoaded;
		public static bool IsUserSupporterLoaded;
		public static bool IsUserJobLoaded;
		public static bool IsFormationWeaponLoaded;
		public static bool IsFormationJobLoaded; 
		public static bool IsWeaponTextureLoaded;
		public static bool IsMakeItemEnd;
		public static bool IsUtageEngineLoaded;
		public static bool IsUtageScenarioLoaded;
		
		public static bool IsReinforceMakeEnd;
		public static bool IsRepairMakeEnd;
		public static bool IsWeaponRecordLoaded;
		/// <summary>
		/// Set to false explicitly, which is the same as the default value of the other fields.
		/// </summary>
		public static bool IsLogin = false;
		public static bool ReinforceReadyFlag;
		
		public static bool RemodelReadyFlag;
		
		public static bool RemodelTextureLoadFlag;
		
		public static bool RemodelApiEndFlag;
		
		public static bool RemodelFinishFlag;

		public static bool JobDetailMakeFlag;
		public static bool JobDetailMakeSetupFlag;
		public static bool JobDetailShowUIFlag;
		
		public static bool MiniMissionLoadedFlag;
		public static bool MochiGbaFlag;
	}
}
