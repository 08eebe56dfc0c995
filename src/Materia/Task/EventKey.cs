namespace Materia.Task
{
	/// <summary>
	/// マテリア画面のイベントキー: sent through MateriaFSM.SendEvent and matched by MateriaTask.
	/// </summary>
	public enum EventKey
	{
		MateriaTop,
		WeaponList,
		MateriaList,
		SlotClear,
		FusionList,
		FusionConfirm,
		FusionExecute,
		FusionClose,
		GrindList,
		GrindConfirm,
		GrindExecute,
		GrindClose,
		RecipeList,
		RecipeCreation,
	}
}
