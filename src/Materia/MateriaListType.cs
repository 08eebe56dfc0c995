namespace Materia
{
	/// <summary>
	/// 素材一覧のタイプ: Normal is the plain list, Master the base of a fusion, Slave the gems fed to
	/// it, Grind the gems picked for crushing; Unknown is shown like Master.
	/// </summary>
	public enum MateriaListType
	{
		Normal,
		Master,
		Slave,
		Grind,
		Unknown,
	}
}
