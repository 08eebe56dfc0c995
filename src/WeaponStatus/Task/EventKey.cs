/*
 * Event keys for the weapon status task, including its close event.
 */
namespace WeaponStatus.Task
{
	public enum EventKey
	{
		Status,
		Ridy,
		Picture,
		Materia,
		Close,
	}
}
