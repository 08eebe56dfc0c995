/*
 * Keys for the steps and actions of the mission flow, from list to reset.
 */
namespace MissionEngine
{
	public enum MissionSendKey
	{
		End,
		List,
		Confirm,
		Select,
		Start,
		Finish,
		Cancel,
		Reset,
	}
}
