// Replacement for the Utage plug-in: AdvSettingDataManager, the asset with the engine's setting sheets (characters, layers, sounds).
using UnityEngine;

namespace Utage
{
	public class AdvSettingDataManager : ScriptableObject
	{
	}
}
